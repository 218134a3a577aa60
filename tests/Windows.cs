using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace CymeTix.Tests
{
	/// <summary>
	/// Helpers of the tests that run through windows and the native stand-ins.
	/// </summary>
	static class Windows
	{
		/// <summary>
		/// Pumps the window messages until the condition holds or five seconds have passed.
		/// </summary>
		public static bool WaitFor(Func<bool> condition)
		{
			DateTime until = DateTime.Now.AddSeconds(5);
			while (!condition() && DateTime.Now < until)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return condition();
		}

		public static Form Show(string title)
		{
			Form form = new Form();
			form.Text = title;
			form.Show();
			WaitFor(() => form.Visible && Form.ActiveForm == form);
			return form;
		}

		/// <summary>
		/// What native code writes to standard error while the action runs.
		/// </summary>
		public static string NativeStandardError(Action action)
		{
			string path = Path.GetTempFileName();
			int saved = dup(2);
			int file = open(path, 1, 0);
			dup2(file, 2);
			close(file);
			try
			{
				action();
			}
			finally
			{
				dup2(saved, 2);
				close(saved);
			}
			string text = File.ReadAllText(path);
			File.Delete(path);
			return text;
		}

		[DllImport("libc")] static extern int dup(int fd);
		[DllImport("libc")] static extern int dup2(int fd, int to);
		[DllImport("libc")] static extern int open(string path, int flags, int mode);
		[DllImport("libc")] static extern int close(int fd);
	}
}
