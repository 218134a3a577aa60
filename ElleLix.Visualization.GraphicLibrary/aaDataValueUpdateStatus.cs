/*
 * Values 0, 1, 2, then 4 for Error; NoChange is 0 and the default.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public enum aaDataValueUpdateStatus
    {
        NoChange = 0, 
        Updated = 1, 
        UpdatedStatus = 2, 
        Error = 4
    }
}
