/*
 * Looks up text by key in the resource table tied to the Strings type through one shared
 * ResourceManager, and checks whether a string is neither null nor empty.
 */
using System.Text;
using System.Resources;

namespace ElleLix.Visualization.JupiterGraphic
{
    /// <summary>
    /// Class for utilities to access resource string table
    /// </summary>
    internal sealed class Strings
    {
        internal Strings()
        {
        }

        internal static string GetString(string str)
        {
            return m_resources.GetString(str);
        }

        internal static bool IsValidString(string str)
        {
            return ((str != null) && (str != string.Empty));
        }

        /// <summary>
        /// Built once for the type and shared by every GetString call.
        /// </summary>
        private static ResourceManager m_resources =
            new ResourceManager(typeof(Strings));
    }
}
