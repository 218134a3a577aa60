/*
 * Comparison operators numbered 0 to 5, with None as 0 and the default.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
	public enum aaBreakpointOperator
	{
		None = 0,
		LessThan = 1,
		LessThanEqual = 2,
		Equal = 3,
		GreaterThanEqual = 4,
		GreaterThan = 5
	}
}
