/*
 * Byte-sized [Flags] enum whose bits combine; for example 1 | 2 gives 3, both attribute kinds.
 */
using System;

namespace ElleLix.Visualization.GraphicLibrary
{
    [Flags]
    public enum TextSubstitutionDataType : byte
    {
        Undefined = 0,
        AutomationObjectAttribute = 1,
        GraphicAttribute = 2,
        ElementProperty = 4,

    }
}
