using System;
using System.Drawing.Drawing2D;

namespace ElleLix.Visualization.GraphicLibrary
{
   // Structure used to contain information about the transform owned by
   // the child element.
   internal struct aaElementTransformData
   {
      /// <summary>
      /// Pairs a child element with its transform so it can be restored later.
      /// </summary>
      internal aaGraphicElement Element;
      /// <summary>
      /// Holds the transform as a float array rather than a Matrix.
      /// </summary>
      internal Single[] OriginalTransform;
   }
}
