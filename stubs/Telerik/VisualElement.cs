// Stand-in for Telerik's Windows Forms controls (Telerik.WinControls): only the members that the
// editor framework calls. An element keeps the values set on it; nothing draws them.
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.WinControls
{
    /// <summary>A property that a theme value can be set for.</summary>
    public class RadProperty
    {
        public readonly string Name;

        public RadProperty(string name)
        {
            Name = name;
        }
    }

    /// <summary>A part of a control's look, with its size limit and its theme overrides.</summary>
    public class VisualElement
    {
        public static readonly RadProperty BackColorProperty = new RadProperty("BackColor");

        private readonly Dictionary<string, object> themeValueOverrides = new Dictionary<string, object>();

        public Size MaxSize { get; set; }

        /// <summary>Keeps the value for the property in the element state given.</summary>
        public void SetThemeValueOverride(RadProperty property, object value, string state)
        {
            themeValueOverrides[property.Name + "/" + state] = value;
        }
    }
}
