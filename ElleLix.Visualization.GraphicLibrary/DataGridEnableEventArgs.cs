/*
 * Declares only the EnableCellEventHandler delegate, taking a sender and DataGridEnableEventArgs.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    #region MACMethods
    public delegate void EnableCellEventHandler(object sender, DataGridEnableEventArgs e);


    #endregion
}
