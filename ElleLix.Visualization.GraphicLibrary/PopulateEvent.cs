/*
 * Declares the internal PopulateKeyHandler delegate over PopulateEventArgs from the ACIComposite
 * namespace.
 */
using ElleLix.Visualization.ACIComposite;

namespace ElleLix.Visualization.GraphicLibrary
{
    #region MACMethods

    internal delegate void PopulateKeyHandler(object sender, PopulateEventArgs args);

    #endregion
}
