/*
 * Moves an item within an order: to an index, one step, or either end.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   public interface IWindowHandledPrimtive
   {
      void SetAtIndex(int index);
      void SendBackward();
      void BringForward();
      void BringToFront();
      void MoveToBack();
   }
}
