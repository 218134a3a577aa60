/*
 * Data types numbered 0 to 5, with Unknown as 0, the default value.
 */
using System;

namespace ElleLix.Visualization.GraphicLibrary
{
    public enum InTouchDatatype
    {
        Unknown = 0,
        Discrete = 1,
        Integer = 2,
        Real = 3,
        String = 4,
        Blob = 5,
    }
}
