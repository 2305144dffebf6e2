using System;
using System.Drawing;
using System.Windows.Forms;
using CalbeTro.Platform.SharedData.Properties;
using Sage.SData.Service.Config;

namespace CalbeTro.Platform.SharedData
{
    /// <summary>
    /// The SData service settings (port, status, restart) as a dialog of their own: the Advanced
    /// button of the SData applications tab opens it. OK saves a changed port (restarting the
    /// service), Cancel puts the port back.
    /// </summary>
    public class SDataTabConfigDlg : Sage.Common.Controls.ThemedForm
    {
        private readonly SDataConfigDlg _page;
        private readonly Sage.Common.Controls.TabControl _tabs = new Sage.Common.Controls.TabControl();
        private readonly Sage.Common.Controls.Button _ok = new Sage.Common.Controls.Button();
        private readonly Sage.Common.Controls.Button _cancel = new Sage.Common.Controls.Button();

        public SDataTabConfigDlg(ServiceConfiguration config)
        {
            _page = new SDataConfigDlg(config);
            Text = Resources.WindowCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(590, 400);
            _tabs.Location = new Point(8, 8);
            _tabs.Size = new Size(574, 350);
            _tabs.TabPages.Add(_page);
            _ok.Text = "OK";
            _ok.Location = new Point(426, 366);
            _ok.Click += delegate { _page.OK(); DialogResult = DialogResult.OK; };
            _cancel.Text = "Cancel";
            _cancel.CausesValidation = false;
            _cancel.Location = new Point(507, 366);
            _cancel.Click += delegate { _page.ResetPort(); DialogResult = DialogResult.Cancel; };
            Controls.Add(_tabs);
            Controls.Add(_ok);
            Controls.Add(_cancel);
            AcceptButton = _ok;
            CancelButton = _cancel;
        }

        public bool ServiceRestarted
        {
            get { return _page.ServiceRestarted; }
        }
    }
}
