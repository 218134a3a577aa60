/*
 * Types numbered 1 to 5; UNKNOWN is 4, and TIME follows at 5.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
	public enum RequiredType
	{
		ANALOG = 1,
		DISCRETE = 2,
		STRING = 3,
		UNKNOWN = 4,
        TIME = 5
	}
}
