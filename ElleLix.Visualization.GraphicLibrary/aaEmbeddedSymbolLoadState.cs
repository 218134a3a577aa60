/*
 * Load results 0 to 3; SymbolNotFound is 0, so it is also the default.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   public enum aaEmbeddedSymbolLoadState
   {
      SymbolNotFound = 0,
      SymbolLoaded = 1,
      SymbolLoadedEmpty = 2,
      SymbolHasCircularReference = 3
   }
}
