/*
 * Selects Primary (1) or Secondary (2); the default value 0 names neither.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
	public enum DATASOURCE
	{
		Primary = 1,
		Secondary,
	}
}
