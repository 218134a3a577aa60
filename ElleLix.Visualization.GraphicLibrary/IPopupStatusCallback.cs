/*
 * Contract with one callback, OnPopupClosed, which receives an aaShowPopupInfo.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   public interface IPopupStatusCallback
   {
      void OnPopupClosed(aaShowPopupInfo popupInfo);
   }

}
