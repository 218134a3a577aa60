/*
 * None (0, the default), Analog (1) or Discrete (2) color change.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public enum aaColorChangeType
    {
        None = 0,
        Analog = 1,
        Discrete = 2
    }
}
