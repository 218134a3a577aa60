/*
 * Each member is its own ulong bit; Tag | Property is 5, and Undefined is 32, not 0.
 */
using System;

namespace ElleLix.Visualization.GraphicLibrary
{
    [Flags]
    public enum TextSubstitutionRequestType:ulong 
    {
        Tag = 1,
        Text = 2,
        Property = 4,
        AutomationAttribute = 8,
        GraphicAttribute = 16,
        Undefined = 32,
        NoChildrenElements = 64
    }
}
