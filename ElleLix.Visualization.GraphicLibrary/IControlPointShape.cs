/*
 * Contract for a shape built from PointF control points, which can be read, added, inserted, set
 * or deleted by index, replaced as a whole array, or hit-tested against a point.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   using System.Drawing;

   public interface IControlPointShape
   {
      int PointCount { get;}
      PointF[] ControlPoints { get;set; }
      int MinimumControlPoints { get; }
      void ClearPoints(); 
      int AddPoint(PointF point); 
      void DeletePoint(int index);
      void InsertPoint(int index, PointF point);
      void SetPoint(int index, PointF point);
      PointF GetPoint(int index);
      bool LineHitTest(PointF point);
   }
}
