/*
 * Three states from 0 to 2, with AnimationsNotConfigured as the default value 0.
 */
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
    /// aaAnimationsState Enumeration
	/// </summary>
    public enum aaAnimationsState
    {
        AnimationsNotConfigured = 0, 
        AnimationsWithoutErrors = 1, 
        AnimationsWithErrors = 2,
    }
}
