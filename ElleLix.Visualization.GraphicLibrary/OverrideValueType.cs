/*
 * Has a single member, Text, at 0, which is also the default value.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    public enum OverrideValueType
    {
        Text = 0,
    }
}
