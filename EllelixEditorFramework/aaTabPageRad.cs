/*
 * A Telerik page for the tab strip that passes the framework's IaaControl calls on to its own
 * Initialized, DataChanged and Applied events. Initialize stores the parent form and can replace
 * the page caption with localized text looked up by PhraseID, then raises Initialized. DataChange
 * and Apply raise the other two events, and Apply logs handler exceptions through the parent form.
 * The page repaints on each move or resize, and its key-processing overrides report keys as
 * handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Telerik.WinControls.UI;

namespace EllelixEditorFramework
{
	#region Tab Page interface (aaTabPage)
	public class aaTabPageRad : RadPageViewPage,
		IaaControl
	{
		#region Member Variables
		protected aaBaseEditorForm m_ParentForm;
		/// <summary>
		/// Set through the Dictionary and PhraseID properties and read only by Initialize for the
		/// caption lookup.
		/// </summary>
		protected string m_Dictionary;
		protected string m_PhraseID;
		protected E_AACONTROLSTYLE m_eControlStyle = E_AACONTROLSTYLE.AACONTROLSTYLE_TabPage;
		#endregion Member Variables


		#region Initialization and Termination()
		public aaTabPageRad()
		{
			InitializeComponent();
		}
		#endregion


		#region Dispose
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the handlers that InitializeComponent attached.
				this.Move -= new System.EventHandler(this.aaTabPage_Move);
				this.Resize -= new System.EventHandler(this.aaTabPage_Resize);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
			#region aaTabPageRad (header) Events, must be last within the Dispose method
			// Setting the event fields to null drops every subscriber, so the page no longer holds
			// references to their targets.
			this.Initialized = null;
			this.DataChanged = null;
			this.Applied = null;
			#endregion aaTabPageRad (header) Events, must be last within the Dispose method
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(16, 16);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CausesValidation = false;
			this.Font = new System.Drawing.Font("Roboto", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Size = new System.Drawing.Size(704, 456);
			this.Move += new System.EventHandler(this.aaTabPage_Move);
			this.Resize += new System.EventHandler(this.aaTabPage_Resize);
		}
		#endregion

		#region aaTab Events:  Tab Page Events



		#region Event:  Resize
		private void aaTabPage_Resize(object sender, System.EventArgs e)
		{
			// Refresh invalidates and repaints at once, so the content is redrawn for the new
			// size.
			this.Refresh();
		}
		#endregion

		#region Event:  Move
		private void aaTabPage_Move(object sender, System.EventArgs e)
		{
			this.Refresh();
		}
		#endregion


		#endregion aaTab Events: Tab Control Events


		#region IaaControl Implementation
		#region Interface Behavior Code
		#region Event:  Events
		/// <summary>
		/// Raised to indicate that the control should read the config object and initialize itself.
		/// </summary>
		[Category("Ellelix")]
		public event InitializedEventHandler Initialized;

		/// <summary>
		/// Raised to indicate that an interim change (partial changes) has occurred
		/// since the control has been loaded.
		/// </summary>
		[Category("Ellelix")]
		public event DataChangedEventHandler DataChanged;

		/// <summary>
		/// Raised to indicate that the user has clicked the OK or APPLY button and 
		/// all of the pending changes need to be committed.
		/// </summary>
		[Category("Ellelix")]
		public event AppliedEventHandler Applied;
		#endregion Event:  Events

		/// <summary>
		/// The null check skips raising when no handler is attached; OnDataChanged and OnApplied
		/// follow the same pattern, and derived classes can override them to intercept the events.
		/// </summary>
		protected virtual void OnInitialized(System.EventArgs e)
		{
			if (Initialized != null)
			{
				Initialized(this, e);
			}
		}
		protected virtual void OnDataChanged(DataChangeEventArgs e)
		{
			if (DataChanged != null)
			{
				DataChanged(this, e);
			}
		}

		protected virtual void OnApplied(System.EventArgs e)
		{
			if (Applied != null)
			{
				Applied(this, e);
			}
		}

		//IAAControl interface handling
		void IaaControl.Initialize(aaBaseEditorForm ParentForm)
		{
			string sDictionaryName;
			String sLocalText;

			// Stored before the phrase check, so Apply can log through the form even when no
			// PhraseID is set.
			m_ParentForm = ParentForm;
			//Handle PhraseID conversions
			if (m_ParentForm != null && m_PhraseID != null && m_PhraseID != "")
			{
				//Use Dictionary from this control, more importantly the tab section
				sDictionaryName = m_ParentForm.Dictionary;
				// A page-level Dictionary takes precedence over the form's; with Dictionary empty,
				// the phrase is looked up in the form's dictionary.
				if (m_Dictionary != null && m_Dictionary != "")
				{
					sDictionaryName = m_Dictionary;
				}
				sLocalText = m_ParentForm.GetLocalizedText(m_PhraseID, sDictionaryName);
				// A null or empty result leaves the design-time Text, so a phrase that is not
				// found never blanks the caption.
				if (sLocalText != null && sLocalText != "")
				{
					base.Text = sLocalText;
				}
			}
			// Raised in every case, even when the form is null or there is no phrase to translate.
			OnInitialized(new EventArgs());
		}

		void IaaControl.DataChange(object sItem, object sSubItem, object sVal)
		{
			//Fire Programmer defined DataChanged Event
			OnDataChanged(new DataChangeEventArgs(sItem, sSubItem, sVal));
		}

		void IaaControl.Apply()
		{
			// Exceptions from Applied handlers do not reach the caller; they are logged only when
			// a parent form is attached, otherwise they are discarded.
			try
			{
				OnApplied(new System.EventArgs());
			}
			catch (Exception ex)
			{
				if (m_ParentForm != null)
				{
					m_ParentForm.LogException(ex);
				}
			}
		}

		void IaaControl.EditorLoaded()
		{

		}
		#endregion Interface Behavior Code

		#region Interface Housekeeping Code
		E_AACONTROLSTYLE IaaControl.GetControlStyle()
		{
			return m_eControlStyle ;
		}

		string IaaControl.GetName()
		{
			// Returns the control Name, not the caption Text that Initialize may have localized.
			return base.Name;
		}

		void IaaControl.SetReadOnly()
		{
		}
		void IaaControl.Close()
		{
			m_ParentForm = null;
		}
		#endregion Interface Housekeeping Code

		#endregion IaaControl Implementation

		#region Property Definitions:  Public Design-Time Properties
		[Category("Ellelix"),
		DefaultValue("")]
		public string Dictionary
		{
			get { return m_Dictionary; }
			set { m_Dictionary = value; }
		}

		[Category("Ellelix"),
		DefaultValue("")]
		public string PhraseID
		{
			get { return m_PhraseID; }
			set
			{
				m_PhraseID = value;
			}

		}

		#endregion Property Definitions:  Public Design-Time Properties
		#region ProcessKey events to handle the Tab or Return keystroke moves within the control
		/// <summary>
		/// Returns true whatever the base returns, so every dialog character is treated as
		/// processed by the page.
		/// </summary>
		protected override bool ProcessDialogChar(char charCode)
		{
			base.ProcessDialogChar(charCode);
			return true;
		}

		protected override bool ProcessKeyMessage(ref Message m)
		{
			bool bRet = base.ProcessKeyMessage(ref m);
			// Messages sent to the page's own window are reported as handled whatever the base
			// returned; messages for child windows keep the base result.
			if (base.Handle == m.HWnd) bRet = true;
			return bRet;
		}

		protected override bool ProcessKeyPreview(ref Message m)
		{
			bool bRet = base.ProcessKeyPreview(ref m);
			// Same rule as ProcessKeyMessage, applied to previewed key messages.
			if (base.Handle == m.HWnd) bRet = true;
			return bRet;
		}
		#endregion
	}
	#endregion Tab Page interface  (aaTabPage)
}
