using System;
using System.Windows.Forms;
using Sage.Common.Controls;
using Button = Sage.Common.Controls.Button;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    /// <summary>
    /// The one-time question after the first desktop start: the update settings page (PageBuilder's
    /// confirmation page) with OK (keep them) and Cancel (open the settings instead).
    /// </summary>
    public class ConfirmationForm : ThemedForm
    {
        private readonly WebBrowser oWebBrowser = new WebBrowser();
        private readonly Button oOKButton = new Button();
        private readonly Button oCancelButton = new Button();

        public ConfirmationForm()
        {
            Text = Properties.Resources.SoftwareUpdates;
            ClientSize = new System.Drawing.Size(500, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // The browser takes the top 355 of 400 pixels. The buttons at y 365, 25 high, leave 10
            // pixels below them.
            oWebBrowser.SetBounds(0, 0, 500, 355);
            oOKButton.Name = "oOKButton";
            oOKButton.Text = "OK";
            oOKButton.DialogResult = DialogResult.OK;
            oOKButton.SetBounds(320, 365, 80, 25);
            oCancelButton.Name = "oCancelButton";
            oCancelButton.Text = Properties.Resources.CancelButtonText;
            oCancelButton.DialogResult = DialogResult.Cancel;
            // Cancel at x 410, 80 wide, ends at 490, 10 pixels in from the 500 edge. OK ends at
            // 400, 10 pixels to its left.
            oCancelButton.SetBounds(410, 365, 80, 25);
            Controls.AddRange(new Control[] { oWebBrowser, oOKButton, oCancelButton });
            AcceptButton = oOKButton;
            CancelButton = oCancelButton;
            // The page is built last, once the browser is on the form, and the builder is handed
            // that browser.
            oWebBrowser.DocumentText = new PageBuilder { WebBrowser = oWebBrowser }.BuildConfirmationPage();
        }
    }
}
