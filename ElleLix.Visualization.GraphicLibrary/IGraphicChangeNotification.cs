namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// IGraphicChangedNotification interface to override the default content changed notifiction
	/// </summary>
	public interface IGraphicChangeNotification
	{
		/// <summary>
		/// Raised for changes on elements registered through StartMonitor.
		/// </summary>
		event aaGraphicContentChangedEvent OnGraphicContentChanged;
		/// <summary>
		/// Each StartMonitor call should be matched by StopMonitor for the same element.
		/// </summary>
		void StartMonitor(aaGraphicElement graphicElement);
		void StopMonitor(aaGraphicElement graphicElement);
		void ReloadPendingEmbeddedGraphics();
	}
}
