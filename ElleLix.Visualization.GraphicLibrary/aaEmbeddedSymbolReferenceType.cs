namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Different embedded reference types where primitives can get referenced from an embedded symbol.
    /// </summary>
    internal enum aaEmbeddedSymbolReferenceType : int
    {
        /// <summary>
        /// Explicit ints give stable values; Unknown 0 is the default.
        /// </summary>
        Unknown = 0,
        Library = 1,
        AutomationObjectAbsolute = 2,
        AutomationObjectRelative = 3,
        AutomationObjectRelativeWithContainedName = 4

    }
}
