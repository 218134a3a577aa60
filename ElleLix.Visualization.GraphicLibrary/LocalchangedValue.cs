namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// Represents a oldvalue and newvalue ,to be used when user changes local properties
	/// </summary>
	public struct LocalchangedValue
	{
		/// <summary>
		/// Holds the before and after text of a local property edit.
		/// </summary>
		public string oldstring;
		public string newstring;
	}
}
