/*
 * Undefined is 0, the default; DisplayName is 1 and GraphicAttribute is 2.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   public enum aaDisplayReferenceType
   {
      Undefined = 0,
      DisplayName = 1,
      GraphicAttribute = 2
   }
}
