/*
 * Exercises the editor framework through real windows and controls. The tests cover a status strip
 * that follows the caret, a picture box's ownership of its thumbnail and its dirty overlay, and an
 * editor form that translates captions, initializes its pages, relays data changes and handles
 * errors in Apply. A final test checks a tool tip's size. Tests that need drawing or events show
 * the form and then poll with Windows.WaitFor, which gives up after five seconds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EllelixEditorFramework;
using Xunit;

namespace CymeTix.Tests
{
	/// <summary>
	/// An object editor of this assembly, whose dictionary is EditorDictionary.resx.
	/// </summary>
	class TestEditor : aaBaseEditorForm
	{
		public readonly aaTabControlRad Tabs = new aaTabControlRad();
		public readonly aaTabPageRad General = new aaTabPageRad();
		public readonly aaTabPageRad Other = new aaTabPageRad();

		public TestEditor()
		{
			// GetLocalizedText searches TestEditor's own assembly, so this resource must be in the
			// test assembly.
			Dictionary = "CymeTix.Tests.EditorDictionary";
			General.PhraseID = "idGeneral";
			General.Text = "idGeneral";
			// This phrase id is absent from the dictionary, so the caption is expected to stay
			// "Other" (asserted at 503).
			Other.PhraseID = "idMissing";
			Other.Text = "Other";
			Tabs.Pages.Add(General);
			Tabs.Pages.Add(Other);
			Controls.Add(Tabs);
		}
	}

	public class EditorFrameworkTests
	{
		[Fact]
		public void StatusStripShowsTheCaretsLineAndColumn()
		{
			using (Form form = new Form())
			{
				QuickEditTextEditor editor = new QuickEditTextEditor();
				QuickEditStatusStrip strip = new QuickEditStatusStrip();
				editor.Text = "first\nsecond";
				strip.ScriptEditor = editor;
				form.Controls.Add(editor);
				form.Controls.Add(strip);
				form.Show();
				editor.Select(8, 0);
				// The test expects items 1 and 3 of the strip to hold the line and column values.
				Assert.True(Windows.WaitFor(() => strip.Items[1].Text == "2" && strip.Items[3].Text == "3"));
			}
		}

		[Fact]
		public void PictureBoxOwnsItsThumbnailAndDrawsTheDirtyOverlay()
		{
			using (aaPictureBox box = new aaPictureBox())
			{
				Bitmap old = new Bitmap(8, 8);
				box.ThumbnailImage = old;
				// Replacing the thumbnail is expected to dispose the old bitmap, and reading Width
				// of a disposed Bitmap throws ArgumentException.
				box.ThumbnailImage = new Bitmap(8, 8);
				Assert.Throws<ArgumentException>(() => old.Width);

				box.Size = new Size(8, 8);
				// Arguments are evaluated left to right, so the clean pixel is read before Dirty
				// sets the flag.
				Assert.NotEqual(Pixel(box), Pixel(Dirty(box)));
			}
		}

		private static aaPictureBox Dirty(aaPictureBox box)
		{
			box.IsThumbnailDirty = true;
			return box;
		}

		private static Color Pixel(Control control)
		{
			using (Bitmap drawn = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(drawn, new Rectangle(0, 0, control.Width, control.Height));
				// (4, 4) is the centre of the 8 by 8 box.
				return drawn.GetPixel(4, 4);
			}
		}

		[Fact]
		public void EditorTranslatesCaptionsAndInitializesItsPages()
		{
			using (TestEditor editor = new TestEditor())
			{
				bool initialized = false;
				// OnLoad runs on the first Show, and it calls Initialize on each IaaControl found.
				editor.General.Initialized += delegate { initialized = true; };
				editor.Show();
				Assert.True(Windows.WaitFor(() => initialized));
				Assert.Equal("General", editor.General.Text);
				Assert.Equal("Other", editor.Other.Text);
			}
		}

		[Fact]
		public void EditorRelaysDataChanges()
		{
			using (TestEditor editor = new TestEditor())
			{
				DataChangeEventArgs change = null;
				// No Show is needed, because DataChange relays synchronously. FindControls
				// recurses, so it reaches the page inside the tab control.
				editor.Other.DataChanged += delegate(object sender, DataChangeEventArgs e) { change = e; };
				editor.DataChange("Speed", "Max", 42);
				Assert.Equal(new object[] { "Speed", "Max", 42 }, new object[] { change.Item, change.SubItem, change.Value });
			}
		}

		[Fact]
		public void ExceptionInAppliedIsLoggedUntilTheEditorCloses()
		{
			TestEditor editor = new TestEditor();
			// The page is expected to catch this exception and log it to Console.Error.
			editor.General.Applied += delegate { throw new InvalidOperationException("apply failed"); };
			TextWriter error = Console.Error;
			StringWriter beforeClose = new StringWriter(), afterClose = new StringWriter();
			try
			{
				editor.Show();
				// Error output is redirected only after Show, so beforeClose holds just what Apply
				// and Close write.
				Console.SetError(beforeClose);
				editor.Apply();
				editor.Close();
				// After Close, calling the page's Apply directly must write nothing.
				Console.SetError(afterClose);
				((IaaControl)editor.General).Apply();
			}
			finally
			{
				// Restoring in finally keeps later tests from writing into the StringWriter if an
				// assertion above throws.
				Console.SetError(error);
			}
			Assert.Contains("apply failed", beforeClose.ToString());
			Assert.Equal("", afterClose.ToString());
		}

		[Fact]
		public void ToolTipIsSizedFromItsText()
		{
			using (Form form = new Form())
			using (aaToolTip tip = new aaToolTip(new System.ComponentModel.Container()))
			{
				Button button = new Button();
				form.Controls.Add(button);
				form.Show();
				tip.SetToolTip(button, "Starts the line");
				Size popup = Size.Empty;
				// The handler is attached before Show, so the popup's size is recorded.
				tip.Popup += delegate(object sender, PopupEventArgs e) { popup = e.ToolTipSize; };
				tip.Show("Starts the line", button);
				Assert.True(Windows.WaitFor(() => popup != Size.Empty));
				// Expected size is the text measured in Roboto 9 regular, 4 pixels wider.
				// Convert.ToInt32 rounds each dimension, with halves going to the even number.
				SizeF text = button.CreateGraphics().MeasureString("Starts the line", new Font("Roboto", 9, FontStyle.Regular));
				Assert.Equal(new Size(Convert.ToInt32(text.Width + 4), Convert.ToInt32(text.Height)), popup);
			}
		}
	}
}
