/*
 * Pairs a UseParentFont flag with a read-write aaFont Font property.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
	public interface IFontElement
	{
		bool UseParentFont
		{
			get;
			set;
		}

		aaFont Font
		{
			get;
			set;
		}
	}
}
