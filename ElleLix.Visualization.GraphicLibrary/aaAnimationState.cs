/*
 * Int16 animation states; Enabled is 0, so a new or default value reads as Enabled.
 */
using System;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
    /// aaAnimationState Enumeration
	/// </summary>
    public enum aaAnimationState : Int16
    {
        Enabled = 0,
        Required = 1,
        Disabled = 2,
        Inactive = 3
    }
}
