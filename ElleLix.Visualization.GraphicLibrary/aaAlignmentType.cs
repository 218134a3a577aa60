using System;

namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// Enum used to specify alignment for the align geometry method;
	/// </summary>
	public enum aaAlignmentType
	{
		/// <summary>
		/// Sequential ordinals, not flags; members cannot be combined.
		/// </summary>
		Left = 0x00,
		Center = 0x01,
		Right = 0x02,
		Top = 0x03,
		Middle = 0x04,
		Bottom = 0x05,
		CenterPoints = 0x06,
		OriginPoints = 0x07
	}
}
