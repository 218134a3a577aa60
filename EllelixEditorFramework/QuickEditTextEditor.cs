using System.Windows.Forms;

namespace EllelixEditorFramework
{
	/// <summary>
	/// The script text editor; Line and Column (1-based) follow the caret.
	/// </summary>
	public class QuickEditTextEditor : RichTextBox
	{
		public int Line
		{
			get { return GetLineFromCharIndex(SelectionStart) + 1; }
		}

		public int Column
		{
			get { return SelectionStart - GetFirstCharIndexFromLine(Line - 1) + 1; }
		}
	}
}
