/*
 * Builds and runs one editor window: a tab control with a script page and a preview page. The
 * script page holds a text editor and a status strip linked to it. The preview page holds a drawn
 * thumbnail and a label of sample function results. Main logs a start message, then runs the
 * window's message loop until the window closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.QuickScript;
using ElleLix.Scripting;
using EllelixEditorFramework;

namespace Example
{
	/// <summary>
	/// The hosting program's part: one editor window with a script page and a preview page.
	/// </summary>
	class EditorWindow : aaBaseEditorForm
	{
		public EditorWindow()
		{
			Text = "Example editor";
			Size = new Size(640, 420);
			// GetLocalizedText looks this table up in the assembly of GetType(), which is this
			// program's assembly, so the resource must be embedded here.
			Dictionary = "Example.ExampleDictionary";

			aaTabPageRad script = new aaTabPageRad();
			script.PhraseID = "idScript";
			script.Text = "idScript";
			QuickEditTextEditor editor = new QuickEditTextEditor();
			editor.Dock = DockStyle.Fill;
			editor.Text = "IF Speed > 40 THEN\n    LogMessage(\"fast\");\nENDIF;";
			QuickEditStatusStrip status = new QuickEditStatusStrip();
			// Links the strip to this editor, so the strip can show the caret's line and column,
			// as the status strip test checks.
			status.ScriptEditor = editor;
			new aaToolTip(new System.ComponentModel.Container()).SetToolTip(editor, "The object's script");
			script.Controls.Add(editor);
			script.Controls.Add(status);

			aaTabPageRad preview = new aaTabPageRad();
			preview.Text = "Preview";
			aaPictureBox picture = new aaPictureBox();
			picture.Bounds = new Rectangle(16, 16, 160, 120);
			picture.ThumbnailImage = Thumbnail();
			// Marking the thumbnail dirty changes what the picture box draws, as the picture box
			// test shows.
			picture.IsThumbnailDirty = true;
			Label results = new Label();
			results.Bounds = new Rectangle(200, 16, 400, 120);
			// The sample functions run once, while the window is being built.
			results.Text = FunctionResults();
			preview.Controls.Add(picture);
			preview.Controls.Add(results);

			aaTabControlRad tabs = new aaTabControlRad();
			tabs.Dock = DockStyle.Fill;
			tabs.Pages.Add(script);
			tabs.Pages.Add(preview);
			Controls.Add(tabs);
		}

		private static Image Thumbnail()
		{
			// Same 160 by 120 size as the picture box's bounds.
			Bitmap thumbnail = new Bitmap(160, 120);
			using (Graphics g = Graphics.FromImage(thumbnail))
			{
				g.Clear(Color.White);
				// Circle of diameter 80, centred: x 40 + 40 = 80 of 160, y 20 + 40 = 60 of 120.
				g.FillEllipse(Brushes.SteelBlue, 40, 20, 80, 80);
			}
			return thumbnail;
		}

		private static string FunctionResults()
		{
			ExternalReference speed = new ExternalReference();
			// The poke must come before the request, so the request has a value to read back into
			// speed.Value.
			Functions.WWPoke("Example", "Line1", "Speed", "42");
			Functions.WWRequest("Example", "Line1", "Speed", speed);
			return "StringFromReal(Pi(), 4, \"f\") = " + Functions.StringFromReal(Functions.Pi(), 4, "f") +
				"\nStringToReal(\"2.5e3\") = " + Functions.StringToReal("2.5e3") +
				"\nWWPoke then WWRequest of Speed = " + speed.Value;
		}

		/// <summary>
		/// Windows Forms needs the main thread to be single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Functions.LogMessage("Example editor started");
			Application.Run(new EditorWindow());
		}
	}
}
