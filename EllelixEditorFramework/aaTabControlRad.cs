/*
 * A Telerik RadPageView shown as a tab strip that takes part in the editor framework's IaaControl
 * protocol. InitializeComponent sets up the strip layout before the constructor applies the back
 * color and the container style. Most interface methods do nothing: Initialize stores the parent
 * form, Close clears it, and the style and name getters report fixed values.
 */
using Telerik.WinControls.UI;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;

namespace EllelixEditorFramework
{
	#region aaTabControl interface
	public  class aaTabControlRad : RadPageView,
		IaaControl

	{
		#region Member Variables
		protected aaBaseEditorForm m_ParentForm;
		/// <summary>
		/// Returned by GetControlStyle so the framework can tell this control apart as a tab
		/// control.
		/// </summary>
		protected E_AACONTROLSTYLE m_eControlStyle = E_AACONTROLSTYLE.AACONTROLSTYLE_TabControl;
		#endregion Member Variables

		#region Standard_Control_Startup,Form_Designer_Coding_():
		private System.ComponentModel.Container components = null;

		public aaTabControlRad()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			this.BackColor = Color.FromArgb(99, 134, 222);
			// Marks the control as a container-like control, as it hosts the tab pages.
			this.SetStyle(ControlStyles.ContainerControl, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{ 
			//Do not call the base implementation, so background will be transparent
		}

		void IaaControl.Initialize(aaBaseEditorForm ParentForm)
		{
			m_ParentForm = ParentForm;
		}

		void IaaControl.DataChange(object sItem, object sSubItem, object sVal)
		{
		}

		void IaaControl.Apply()
		{
		}

		void IaaControl.EditorLoaded()
		{
		}

		E_AACONTROLSTYLE IaaControl.GetControlStyle()
		{
			return m_eControlStyle;
		}

		string IaaControl.GetName()
		{
			return this.Name;
		}

		void IaaControl.SetReadOnly()
		{
		}
		void IaaControl.Close()
		{
			m_ParentForm = null; 
		}
		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ViewMode = Telerik.WinControls.UI.PageViewMode.Strip;
			var MyRadPageViewStripElement = (this.ViewElement as RadPageViewStripElement);
			MyRadPageViewStripElement.ItemContainer.MaxSize = new System.Drawing.Size(0, 32);
			MyRadPageViewStripElement.ContentArea.SetThemeValueOverride(Telerik.WinControls.VisualElement.BackColorProperty, Color.White, "");
			MyRadPageViewStripElement.StripButtons = StripViewButtons.LeftScroll | StripViewButtons.RightScroll;
			MyRadPageViewStripElement.ItemSizeMode = PageViewItemSizeMode.EqualHeight;
			MyRadPageViewStripElement.TextAlignment = ContentAlignment.MiddleCenter;
		}
		#endregion
	} 
	#endregion aaTabControl interface
}
