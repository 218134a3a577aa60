// Stand-in for Telerik's Windows Forms page view (Telerik.WinControls.UI): only the members that
// the editor framework and the example call. The page view is a Windows Forms TabControl, which does
// the real work (its pages are tabs, one is selected); the strip element keeps its settings as set.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum PageViewMode
    {
        Strip
    }

    [Flags]
    public enum StripViewButtons
    {
        LeftScroll = 1,
        RightScroll = 2
    }

    public enum PageViewItemSizeMode
    {
        EqualHeight
    }

    /// <summary>The settings of a page view shown as a strip of tabs.</summary>
    public class RadPageViewStripElement : VisualElement
    {
        private readonly VisualElement itemContainer = new VisualElement();
        private readonly VisualElement contentArea = new VisualElement();

        public VisualElement ItemContainer
        {
            get { return itemContainer; }
        }

        public VisualElement ContentArea
        {
            get { return contentArea; }
        }

        public StripViewButtons StripButtons { get; set; }

        public PageViewItemSizeMode ItemSizeMode { get; set; }

        public ContentAlignment TextAlignment { get; set; }
    }

    public class RadPageView : TabControl
    {
        private readonly RadPageViewStripElement viewElement = new RadPageViewStripElement();

        public PageViewMode ViewMode { get; set; }

        public VisualElement ViewElement
        {
            get { return viewElement; }
        }

        public TabPageCollection Pages
        {
            get { return TabPages; }
        }
    }

    public class RadPageViewPage : TabPage
    {
    }
}
