using System;

namespace ElleLix.Scripting
{
	/// <summary>
	/// A script's reference to an attribute outside the script; functions such as WWRequest
	/// set its Value and the caller reads it back.
	/// </summary>
	public class ExternalReference
	{
		public object Value;
	}
}
