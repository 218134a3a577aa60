/*
 * Internal struct holding input state: a parent handle, a mouse-down point, key data and two
 * flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace ElleLix.Visualization.GraphicLibrary
{
    internal struct InputLinkData
    {
       internal IntPtr ParentHandle;
        public Point MosueDownPt;
        public Keys KeyData;
        public bool MouseBtnPressed;
        public bool HasParentForm;
    }
}
