using System;
using System.Windows.Forms;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using Sage.Common.Controls;
using Button = Sage.Common.Controls.Button;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    /// <summary>The details of one update (PageBuilder's details page) with a Close button.</summary>
    public class DetailsForm : ThemedForm
    {
        private readonly WebBrowser oWebBrowser = new WebBrowser();
        private readonly Button oCloseButton = new Button();

        public DetailsForm(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            Text = Properties.Resources.UpdateDetails;
            ClientSize = new System.Drawing.Size(450, 350);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // The browser takes 305 of 350 pixels. The button at y 315, 25 high, leaves 10 below,
            // and at x 360 it ends at 440, 10 short of 450.
            oWebBrowser.SetBounds(0, 0, 450, 305);
            oCloseButton.Name = "oCloseButton";
            oCloseButton.Text = Properties.Resources.CloseButtonText;
            oCloseButton.DialogResult = DialogResult.OK;
            oCloseButton.SetBounds(360, 315, 80, 25);
            Controls.AddRange(new Control[] { oWebBrowser, oCloseButton });
            AcceptButton = oCloseButton;
            // Close is both accept and cancel button, so Enter and Escape both close the dialog
            // with OK.
            CancelButton = oCloseButton;
            oWebBrowser.DocumentText = new PageBuilder { WebBrowser = oWebBrowser }.BuildUpdateDetailsPage(oSoftwareUpdateTicket);
        }
    }
}
