/*
 * A ToolTip that draws itself using one fixed font, with slate gray text on a white background.
 * The Popup handler sizes each tip by measuring its text in that font, and the Draw handler then
 * paints background, border and text in the same font, so the text fits the size that was
 * measured.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EllelixEditorFramework
{
    public class aaToolTip : ToolTip
    {
        readonly private Font newfont = new Font("Roboto", 9, FontStyle.Regular);

        public aaToolTip(System.ComponentModel.IContainer container) : base(container)  
        {  
            // OwnerDraw must be true for the Draw event to be raised.
            OwnerDraw = true;
            Draw += new DrawToolTipEventHandler(OnDraw);  
            Popup += new PopupEventHandler(OnPopup);  
        }  
        
        void OnPopup(object sender, PopupEventArgs e)  
        {  
            SizeF MyStringSize;
            using (Graphics graphics = e.AssociatedControl.CreateGraphics())
                MyStringSize = graphics.MeasureString(this.GetToolTip(e.AssociatedControl), this.newfont);                    
            // Adds 4 pixels of horizontal padding and rounds; a measured 100.3 by 14.6 becomes 104
            // by 15.
            e.ToolTipSize = new Size(Convert.ToInt32(MyStringSize.Width + 4), Convert.ToInt32(MyStringSize.Height));
        }  
        
        void OnDraw(object sender, DrawToolTipEventArgs e)  
        {  
			// DrawToolTipEventArgs takes its colors and font at construction, so new args are
			// built with the same bounds and text but white background, slate gray text and the
			// measuring font.
			DrawToolTipEventArgs MyNewEventArgs= new DrawToolTipEventArgs(e.Graphics, e.AssociatedWindow, e.AssociatedControl, e.Bounds, e.ToolTipText , Color.White, Color.SlateGray, this.newfont);
			MyNewEventArgs.DrawBackground(); 
			MyNewEventArgs.DrawBorder(); 
			MyNewEventArgs.DrawText(TextFormatFlags.TextBoxControl);
        }  
    }
}
