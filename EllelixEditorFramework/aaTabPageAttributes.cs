namespace EllelixEditorFramework
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Reflection;
	using System.Windows.Forms.Integration;

	/// <summary>
	/// Summary description for aaTabPageAttributes.
	/// </summary>
	public class aaTabPageAttributes : UserControl
	{
		private System.Windows.Forms.Integration.ElementHost AttributesHost;
		private bool						isAttributeTabActivated = false;
		private static Type					aaAttributeControlType;
		private static ConstructorInfo		aaAttributeControlConstructor;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// Static constructor
		static aaTabPageAttributes()
		{
			// This runs once per AppDomain; if the strong-named load or lookup fails, every later
			// use of this class throws TypeInitializationException.
			Assembly attributesTabAssembly = Assembly.Load("AttributesTab, Version=2.0.0.0, Culture=neutral, PublicKeyToken=23106a86e706d0ae");
			aaAttributeControlType = attributesTabAssembly.GetType("ElleLix.EditorFramework.View.aaAttributesTab");
			// aaAttributesTab must have a public parameterless constructor, because the instance
			// constructor invokes this directly.
			aaAttributeControlConstructor = aaAttributeControlType.GetConstructor(new Type[] { });

		}

		/// <summary>
		/// This control is the #1 tab on the main editor framework view.  In this view, it will contain all the
		/// attributes for an instance.  There is no way to define the startup tab, so this tab always be #1.
		/// 
		/// The only 'special' thing we are doing in this class is instead of using the grid that is used in the
		/// primitive editor, we need to hookup the embeded WPF grid.
		/// 
		/// In order to to that, we use the ElementHost class, and attach the child to it.  Creating one
		/// instance of the child required to get ready to roll.
		/// 
		/// When this WinForm is about to gain focus, all properties are searched for their Editor interface, and
		/// their Activate() method is called.  But neither of these objects are known to this module.  And the
		/// type returned from GetElementsOfType() is internal (not public) to the Editor Framework dll (the parent).
		/// 
		/// So our only alternative is to use reflection to get the Type of the .Child, and then get an activate method
		/// and invoke it.
		/// </summary>
		public aaTabPageAttributes()
		{
			InitializeComponent();

			AttributesHost = new ElementHost();
			AttributesHost.Dock = DockStyle.Fill;
			// The host is held in Controls, so base.Dispose disposes it along with its WPF child.
			Controls.Add(AttributesHost);

			//Attach WPF UserControl aaAttributesTab to the ElementHost
			AttributesHost.Child = (System.Windows.UIElement) aaAttributeControlConstructor.Invoke(new Object[]{});
		}

		/// <summary>
		/// Since the child does not calculate initial width, we will delay activate as long as possible.  Hopefully,
		/// its never called, BUT, if someone create a custom primitive wihtout a primitive editor, then it would be
		/// used since we do not have the attribute editor tab.  In that case, the size is wrong if we call Activate()
		/// before the user interacts with the attributes we are showing.
		/// </summary>
		public void Activate()
		{
			// The flag is set only after the child's Activate returns, so a call that throws is
			// retried on the next Activate rather than being skipped.
			if (isAttributeTabActivated == false)
			{
				Type childType = AttributesHost.Child.GetType();
				// The child's runtime type must expose exactly one public method named Activate
				// taking no arguments; the lookup is by name, and the null argument list invokes
				// it with none.
				childType.GetMethod("Activate").Invoke(AttributesHost.Child, null);
                isAttributeTabActivated = true;
			}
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// aaTabPageAttributes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "aaTabPageAttributes";
			this.Size = new System.Drawing.Size(556, 262);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
