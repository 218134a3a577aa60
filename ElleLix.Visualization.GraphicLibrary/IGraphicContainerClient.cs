using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// IGraphicContainerClient provides one method to show popups outside the graphic control.
	/// </summary>
	public interface IGraphicContainerClient
	{
		/// <summary>
		/// Returns whether the popup was shown by this client.
		/// </summary>
		bool ShowPopup(IWin32Window owningWindow, aaShowPopupInfo popupInfo);
	}
}
