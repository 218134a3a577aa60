/*
 * Invalidates a rectangle passed by ref or a region handle, and exposes a read-only XML string.
 */
using System;

namespace ElleLix.Visualization.GraphicLibrary
{
   public interface IRuntimeContainerHost
   {
      void InvalidateRect(ref aaRectangleStruct p_rectangle);
      void InvalidateRegion(IntPtr hRegion);
      string QualityStatusInfoXML
      {
         get;
      }
   }
}
