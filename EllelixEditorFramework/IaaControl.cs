namespace EllelixEditorFramework
{
	/// <summary>
	/// What kind of control an IaaControl is.
	/// </summary>
	public enum E_AACONTROLSTYLE
	{
		AACONTROLSTYLE_TabControl,
		AACONTROLSTYLE_TabPage
	}

	/// <summary>
	/// A control of an object editor, driven by the aaBaseEditorForm that holds it.
	/// </summary>
	public interface IaaControl
	{
		void Initialize(aaBaseEditorForm ParentForm);
		void DataChange(object sItem, object sSubItem, object sVal);
		void Apply();
		void EditorLoaded();
		E_AACONTROLSTYLE GetControlStyle();
		string GetName();
		void SetReadOnly();
		void Close();
	}
}
