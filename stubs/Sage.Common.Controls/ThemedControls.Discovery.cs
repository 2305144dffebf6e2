// Stand-in for the vendor's themed WinForms controls (Sage.Common.Controls, absent): the themed form the
// in-product discovery window (009) and the update window (034) derive from, a plain WinForms form.
namespace Sage.Common.Controls
{
    public class ThemedForm : System.Windows.Forms.Form
    {
        public bool UseThemes { get; set; }
    }
}
