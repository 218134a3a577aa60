using System;

namespace EllelixEditorFramework
{
	public delegate void InitializedEventHandler(object sender, EventArgs e);

	public delegate void DataChangedEventHandler(object sender, DataChangeEventArgs e);

	public delegate void AppliedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// The item, sub-item and value of a data change, kept for a handler to read.
	/// </summary>
	public class DataChangeEventArgs : EventArgs
	{
		private readonly object m_Item;
		private readonly object m_SubItem;
		private readonly object m_Value;

		public DataChangeEventArgs(object item, object subItem, object value)
		{
			m_Item = item;
			m_SubItem = subItem;
			m_Value = value;
		}

		public object Item
		{
			get { return m_Item; }
		}

		public object SubItem
		{
			get { return m_SubItem; }
		}

		public object Value
		{
			get { return m_Value; }
		}
	}
}
