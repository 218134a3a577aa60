/*
 * Implicit values 0, 1 and 2, so Slow is the default.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public enum aaBlinkSpeed
    {
        Slow,
        Medium,
        Fast
    }
}
