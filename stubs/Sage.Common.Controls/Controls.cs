// Stand-in for the vendor's themed WinForms controls (Sage.Common.Controls, absent): plain WinForms
// controls under the names the parts' designers use, with the few themed members they set.
using System.Windows.Forms;

namespace Sage.Common.Controls
{
    // Where a button sits when its container lays its buttons out in a row.
    public enum ButtonAlignmentInContainer
    {
        Left,
        Right
    }

    public partial class Panel : System.Windows.Forms.Panel
    {
    }

    public partial class Button : System.Windows.Forms.Button
    {
        public ButtonAlignmentInContainer Alignment { get; set; }
    }

    public partial class Label : System.Windows.Forms.Label
    {
        private System.Windows.Forms.ToolTip toolTip;

        // Text shown when the pointer rests on the label; empty shows none.
        public string ToolTip
        {
            get { return toolTip == null ? "" : toolTip.GetToolTip(this); }
            set
            {
                if (toolTip == null)
                    toolTip = new System.Windows.Forms.ToolTip();
                toolTip.SetToolTip(this, value);
            }
        }
    }
}
