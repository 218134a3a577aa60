/*
 * Declares ContainerBoundsChangedEvent, a delegate taking no arguments and returning nothing.
 */
using System.Windows.Forms;
using System.Security.Permissions;

namespace ElleLix.Visualization.GraphicLibrary
{
    #region Delegates

    public delegate void ContainerBoundsChangedEvent();

    #endregion
}
