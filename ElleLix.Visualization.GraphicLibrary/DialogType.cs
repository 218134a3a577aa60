namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Enum type that identifies the DataGridDialog that should be created.
    /// Tag and String are only two dialog types that are allowed.
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// Explicit values 1 and 2 keep any stored dialog type stable if members are reordered.
        /// </summary>
        Tag = 1,
        String = 2
    }
}
