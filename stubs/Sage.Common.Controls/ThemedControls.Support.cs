// Stand-in for the vendor controls library's theme reader (Sage.Common.Controls.ThemeSupport, absent),
// which read colours and numbers of a visual-style class through uxtheme. Here the class's colours are
// the system colours for the property asked (text, fill, border); no class has numeric properties.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Common.Controls
{
    public class ThemeSupport : IDisposable
    {
        private const int TMT_BORDERCOLOR = 3801;
        private const int TMT_FILLCOLOR = 3802;
        private const int TMT_TEXTCOLOR = 3803;

        private readonly string _className;

        public ThemeSupport(Control control, string className)
        {
            _className = className;
        }

        public Color GetThemeColor(int part, int state, int property)
        {
            bool link = string.Equals(_className, "LinkLabel", StringComparison.OrdinalIgnoreCase);
            switch (property)
            {
                case TMT_TEXTCOLOR: return !link ? SystemColors.ControlText : state == 3 ? SystemColors.GrayText : SystemColors.HotTrack;
                case TMT_FILLCOLOR: return part > 1 ? SystemColors.Control : SystemColors.Window;
                case TMT_BORDERCOLOR: return SystemColors.ControlDark;
                default: return SystemColors.Control;
            }
        }

        public int GetThemeInt(int part, int state, int property)
        {
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
