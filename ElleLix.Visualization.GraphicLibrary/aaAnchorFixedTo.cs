/*
 * Short-sized choice between Relative (0, the default) and Absolute (1).
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   public enum aaAnchorFixedTo : short
   {
      Relative = 0,

      Absolute = 1
     
   }
}
