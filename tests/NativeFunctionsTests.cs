/*
 * Checks the script functions that act outside managed code. It covers number scanning, logging to
 * the process's native standard error, a poke and request round trip, and executing a server
 * command. It also tests window control by title: activation, minimize, maximize, restore, close
 * and typing keys. Window tests open real forms with Windows.Show and poll with Windows.WaitFor.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ElleLix.QuickScript;
using ElleLix.Scripting;
using Xunit;

namespace CymeTix.Tests
{
	/// <summary>
	/// The functions that call native Windows code, run through the stand-ins in stubs/.
	/// </summary>
	public class NativeFunctionsTests
	{
		[Fact]
		public void TextIsScannedIntoNumbers()
		{
			Assert.Equal(2500.0, Functions.StringToReal("2.5e3"));
			// "3.5" is expected to round to 4, and text that is not a number scans as 0.
			Assert.Equal(4, Functions.StringToIntg("3.5"));
			Assert.Equal(0.0, Functions.StringToReal("abc"));
		}

		[Fact]
		public void LogMessageKeepsItsPercentSigns()
		{
			// LogMessage's output is caught at file descriptor 2, not through Console.SetError.
			// The percent sign must come out unchanged, with a newline after the message.
			Assert.Equal("50% done\n", Windows.NativeStandardError(() => Functions.LogMessage("50% done")));
		}

		[Fact]
		public void PokedValueIsRequestedBack()
		{
			ExternalReference reference = new ExternalReference();
			Functions.WWPoke("Plant", "Line1", "Speed", "42");
			// A request is expected to answer 1 and fill Value after a poke. It answers -1 for an
			// item never poked or for an empty first argument.
			Assert.Equal(1, Functions.WWRequest("Plant", "Line1", "Speed", reference));
			Assert.Equal("42", reference.Value);
			Assert.Equal(-1, Functions.WWRequest("Plant", "Line1", "NeverPoked", reference));
			Assert.Equal(-1, Functions.WWRequest("", "Line1", "Speed", reference));
		}

		[Fact]
		public void ExecuteReachesTheServer()
		{
			string log = Windows.NativeStandardError(() => Functions.WWExecute("Plant", "Line1", "[Start(1)]"));
			Assert.Contains("[Start(1)]", log);
		}

		[Fact]
		public void ActivateAppActivatesTheWindowByTitle()
		{
			using (Form first = Windows.Show("ActivateApp first"))
			using (Form second = Windows.Show("ActivateApp second"))
			{
				first.Activate();
				// The first form must really be active before the switch, or the second check
				// would pass without ActivateApp doing anything.
				Assert.True(Windows.WaitFor(() => Form.ActiveForm == first));
				Functions.ActivateApp("ActivateApp second");
				Assert.True(Windows.WaitFor(() => Form.ActiveForm == second));
			}
		}

		[Fact]
		public void ActivateAppWarnsOfAMissingTitle()
		{
			TextWriter error = Console.Error;
			StringWriter captured = new StringWriter();
			// This warning is captured through Console.SetError, unlike LogMessage's native
			// output.
			Console.SetError(captured);
			try
			{
				Functions.ActivateApp("No such window");
			}
			finally
			{
				Console.SetError(error);
			}
			Assert.Contains("Warning: ActivateApp: Could not find 'No such window'", captured.ToString());
		}

		[Fact]
		public void WWControlMinimizesMaximizesRestoresAndCloses()
		{
			using (Form form = Windows.Show("WWControl target"))
			{
				bool closed = false;
				// The size is kept so the restore after maximizing can be checked against it.
				Size normal = form.Size;
				form.FormClosed += delegate { closed = true; };
				Functions.WWControl("WWControl target", "Minimize");
				Assert.True(Windows.WaitFor(() => form.WindowState == FormWindowState.Minimized));
				Functions.WWControl("WWControl target", "Restore");
				Assert.True(Windows.WaitFor(() => form.WindowState == FormWindowState.Normal));
				// Mono reads a maximized window's state wrongly on 64-bit machines (each atom of
				// _NET_WM_STATE as 32 bits), so maximizing is seen in the size.
				Functions.WWControl("WWControl target", "maximize");
				// The lower-case command name is expected to be accepted like the capitalized
				// ones.
				Assert.True(Windows.WaitFor(() => form.Width >= Screen.PrimaryScreen.WorkingArea.Width));
				Functions.WWControl("WWControl target", "Restore");
				Assert.True(Windows.WaitFor(() => form.Size == normal));
				Functions.WWControl("WWControl target", "Close");
				Assert.True(Windows.WaitFor(() => closed));
			}
		}

		[Fact]
		public void SendKeysTypesIntoTheFocusedControl()
		{
			using (Form form = Windows.Show("SendKeys target"))
			{
				TextBox box = new TextBox();
				form.Controls.Add(box);
				box.Focus();
				// Keys go to the focused control, so typing waits until the form is active and the
				// box has focus.
				Assert.True(Windows.WaitFor(() => Form.ActiveForm == form && box.Focused));
				Functions.SendKeys("abc");
				Assert.True(Windows.WaitFor(() => box.Text == "abc"));
			}
		}
	}
}
