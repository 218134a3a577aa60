using System;

namespace ElleLix.QuickScript.Runtime
{
	/// <summary>
	/// The script runtime's logger: messages go to standard error, marked by their kind.
	/// </summary>
	public sealed class Logger
	{
		private Logger()
		{
		}

		public static void LogWarning(string message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}
	}
}
