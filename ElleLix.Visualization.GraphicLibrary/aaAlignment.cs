namespace ElleLix.Visualization.GraphicLibrary
{
   /// <summary>
   /// aaAlignment Enumeration
   /// </summary>
   public enum aaAlignment:byte
   {
      // Note that since binary values are combinations between
      // Horizontal and vertical, the vertical and horizontal
      // Logic is hard coded where the case will be:
      //    case aaAlignment.MiddleCenter
      //    case aaAlignment.MiddleLeft  etc
      // rather then a mask should be checked for Horizontal and vertical.
      MiddleLeft = 0,
      /// <summary>
      /// Values are plain ordinals, not horizontal and vertical bit fields, so no mask test works;
      /// e.g. 4 | 2 = 6 gives MiddleRight, not a combination.
      /// </summary>
      TopLeft = 1,
      BottomLeft = 2,
      Centers = 3,
      TopCenter = 4,
      BottomCenter = 5,
      MiddleRight = 6,
      TopRight = 7,
      BottomRight = 8
   }
}
