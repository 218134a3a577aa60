namespace ElleLix.Visualization.GraphicLibrary
{
   using System.Drawing;

   /// <summary>
   /// X, Y, Width and Height are ints, while Location and Size are float, so integer reads can drop
   /// fractions.
   /// </summary>
   public interface IRectangularShape
   {
      int Y
      {
         get;
         set;
      }

      int X
      {
         get;
         set;
      }

      int Width
      {
         get;
         set;
      }

      int Height
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the location
      /// </summary>
      PointF Location
      {
         get;
         set;
      }
      /// <summary>
      /// Gets and sets the size
      /// </summary>
      SizeF Size
      {
         get;
         set;
      }

      /// <summary>
      /// Float setters keep sub-pixel precision that the int properties lose.
      /// </summary>
      void SetSize(float width, float height);

      void SetLocation(float left, float top);
   }
}
