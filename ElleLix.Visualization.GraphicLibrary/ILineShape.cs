namespace ElleLix.Visualization.GraphicLibrary
{
   using System.Drawing;

   public interface ILineShape
   {
      PointF Start
      {
         get;
         set;
      }

      /// <summary>
      /// Gets and sets the points in the line shape
      /// </summary>
      PointF End
      {
         get;
         set;
      }

      /// <summary>
      /// Sets Start Point
      /// </summary>
      void SetStartPoint(PointF startPoint);

      /// <summary>
      /// Sets End Point
      /// </summary>
      void SetEndPoint(PointF endPoint);

      /// <summary>
      /// The flag tells the implementation whether height or width changed, so the other side can
      /// be adjusted.
      /// </summary>
      void UpdateSquareBounds(bool heightChange);

      /// <summary>
      /// Sets start and end point and then update the bounxs 
      /// </summary>
      void SetStartEndPoints(PointF startPoint, PointF endPoint);
   }
}
