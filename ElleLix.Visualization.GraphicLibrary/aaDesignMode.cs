namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// Design mode enum
	/// </summary>
	public enum aaDesignMode : byte
	{
		/// <summary>
		/// DesignTime is 0, so an unset mode reads as design time.
		/// </summary>
		DesignTime = 0,
		Runtime = 1,
		Test = 2
	}
}
