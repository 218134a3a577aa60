/*
 * Values run 1 to 4, so an unset field's default of 0 matches no member.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public enum ConnectionState
    {
        Connected = 1,
        ConnectionInProgress = 2,
        Disconnected = 3,
        Switching = 4,
    }
}
