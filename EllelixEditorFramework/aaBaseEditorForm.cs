using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace EllelixEditorFramework
{
	/// <summary>
	/// The form that object editors derive from. It drives the IaaControls among its child
	/// controls: Initialize and EditorLoaded when it loads, DataChange and Apply as the hosting
	/// program calls them, Close when it closes.
	/// </summary>
	public class aaBaseEditorForm : Form
	{
		protected string m_Dictionary;

		/// <summary>
		/// The name of the default dictionary, a resource table in the editor's own assembly.
		/// </summary>
		public string Dictionary
		{
			get { return m_Dictionary; }
			set { m_Dictionary = value; }
		}

		/// <summary>
		/// The phrase from the resource table named dictionary, or null when the table or the
		/// phrase is missing.
		/// </summary>
		public string GetLocalizedText(string phraseId, string dictionary)
		{
			try
			{
				return new ResourceManager(dictionary, GetType().Assembly).GetString(phraseId);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public void LogException(Exception ex)
		{
			Console.Error.WriteLine(ex);
		}

		public void DataChange(object sItem, object sSubItem, object sVal)
		{
			foreach (IaaControl control in FindControls(this, new List<IaaControl>()))
				control.DataChange(sItem, sSubItem, sVal);
		}

		public void Apply()
		{
			foreach (IaaControl control in FindControls(this, new List<IaaControl>()))
				control.Apply();
		}

		protected override void OnLoad(EventArgs e)
		{
			List<IaaControl> controls = FindControls(this, new List<IaaControl>());
			foreach (IaaControl control in controls)
				control.Initialize(this);
			foreach (IaaControl control in controls)
				control.EditorLoaded();
			base.OnLoad(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (IaaControl control in FindControls(this, new List<IaaControl>()))
				control.Close();
			base.OnFormClosed(e);
		}

		private static List<IaaControl> FindControls(Control parent, List<IaaControl> found)
		{
			foreach (Control child in parent.Controls)
			{
				if (child is IaaControl)
					found.Add((IaaControl)child);
				FindControls(child, found);
			}
			return found;
		}
	}
}
