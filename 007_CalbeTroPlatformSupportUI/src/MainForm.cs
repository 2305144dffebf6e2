using System;
using System.IO;
using System.Windows.Forms;
using CalbeTro.Platform.Support.Model;
using CalbeTro.Platform.Support.Model.Exceptions;
using CalbeTro.Platform.Support.Model.Interfaces;
using CalbeTro.Platform.Support.UI.Properties;
using CalbeTro.Platform.Support.UI.View;

namespace CalbeTro.Platform.Support.UI
{
    /// <summary>
    /// The support information window: shows the model's page in a browser whose script reaches this
    /// form through ScriptManager, and saves, prints, refreshes and e-mails it. Closing the window cleans
    /// the model up, which tells the support service that no window is shown any more.
    /// </summary>
    public partial class MainForm : Form, IMainFormView
    {
        private readonly ISupportModel _model;
        /// <summary>
        /// The Save, Print, Refresh and E-mail clicks go through the valve; EnableControls switches
        /// it together with those buttons.
        /// </summary>
        private readonly EventValve _valve = new EventValve();
        /// <summary>
        /// This is null before the first build and after a failed one; Save and E-mail then do
        /// nothing.
        /// </summary>
        private HtmlPage _page;

        public MainForm(ISupportModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            _model = model;
            InitializeComponent();
            // This must follow InitializeComponent, which creates the browser.
            _webBrowser.ObjectForScripting = new ScriptManager(this);
        }

        /// <summary>The help topic of the window: the application's help ID, 0 when it has none.</summary>
        public int GetHelpContext()
        {
            int id;
            // A null or non-numeric HelpFileId gives 0; "1234" gives 1234.
            return int.TryParse(_model.HelpFileId, out id) ? id : 0;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshPage();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // This runs on every close, whether from the Close button or the window frame.
            _model.CleanUp();
        }

        /// <summary>The page last handed to the browser.</summary>
        public string ShownPage { get; private set; }

        private void ShowPage(string html)
        {
            // DocumentText loads asynchronously, so ShownPage can hold a page the browser has not
            // finished showing.
            ShownPage = html;
            _webBrowser.DocumentText = html;
        }

        #region IMainFormView Members

        public void SetHTMLPage(HtmlPage htmlPage)
        {
            ShowPage(htmlPage.Html);
        }

        public void Print()
        {
            _webBrowser.Print();
        }

        /// <summary>
        /// Shows the progress page, builds the page again from the providers and shows it; a failure
        /// shows the error page and leaves only Refresh and Close to use.
        /// </summary>
        public void RefreshPage()
        {
            // Controls go off before the build so no second click starts another operation
            // meanwhile.
            EnableControls(false);
            SetProgressPage(_model.GetProgressPage());
            try
            {
                _page = _model.GetHTMLPage();
                SetHTMLPage(_page);
                EnableControls(true);
            }
            catch (SupportException)
            {
                // Clearing the page keeps Save and E-mail from acting on a page from an earlier
                // build.
                _page = null;
                SetErrorPage(_model.GetErrorPage());
                // Only the valve and Refresh come back, so the user can retry. Close never goes
                // through the valve and works throughout.
                _valve.Enabled = true;
                _refreshButton.Enabled = true;
            }
        }

        public void CloseForm()
        {
            Close();
        }

        public void CreateProcess(string fileName)
        {
            if (!_model.CreateProcess(fileName))
            {
                ShowMessage(Resources.OpenFileFailureMessage, MessageBoxIcon.Warning);
            }
        }

        public void ComposeEmail(string emailAddress)
        {
            if (!_model.CreateProcess("mailto:" + emailAddress))
            {
                ShowMessage(Resources.MailtoFailureMessage, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Hands the page to the mail client; on failure says where the page was saved instead and
        /// offers to open its folder.
        /// </summary>
        public void SendEmail()
        {
            // No page means no build has succeeded yet, so there is nothing to send.
            if (_page == null)
                return;

            EnableControls(false);
            SetSendingEmailProgressPage(_model.GetSendingEmailProgressPage());
            IEmailResult result = _model.SendEmail();
            // The built page replaces the sending-progress page whether or not the send succeeded.
            SetHTMLPage(_page);
            EnableControls(true);

            if (result.Success)
            {
                ShowMessage(Resources.EmailSuccessMessage, MessageBoxIcon.Information);
                return;
            }

            FileInfo file = result.File;
            if (MessageBox.Show(this, Resources.EmailFailureMessage + Environment.NewLine + Environment.NewLine + file.FullName,
                    Resources.SupportFileMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The file can be removed between the send and the user's answer, so it is checked
                // before its folder is opened.
                if (!File.Exists(file.FullName))
                    ShowMessage(Resources.FileRemovedMessage, MessageBoxIcon.Warning);
                else if (!_model.CreateProcess(file.DirectoryName))
                    ShowMessage(Resources.ShowFileLocationFailureMessage, MessageBoxIcon.Warning);
            }
        }

        public void SaveFile()
        {
            if (_page == null)
                return;

            if (_saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string error = string.Empty;
                // On failure the model fills in the message that is shown.
                if (!_model.SaveFile(_saveFileDialog.FileName, ref error))
                {
                    ShowMessage(error, MessageBoxIcon.Error);
                }
            }
        }

        public void SetProgressPage(string progressPage)
        {
            ShowPage(progressPage);
        }

        public void SetSendingEmailProgressPage(string sendingEmailProgressPage)
        {
            ShowPage(sendingEmailProgressPage);
        }

        public void SetErrorPage(string errorPage)
        {
            ShowPage(errorPage);
        }

        public void EnableControls(bool enable)
        {
            _valve.Enabled = enable;
            _saveButton.Enabled = enable;
            _printButton.Enabled = enable;
            _refreshButton.Enabled = enable;
            // Close and Help are never switched off here.
            _emailButton.Enabled = enable;
        }

        #endregion

        private void ShowMessage(string text, MessageBoxIcon icon)
        {
            MessageBox.Show(this, text, Resources.SupportFileMessageCaption, MessageBoxButtons.OK, icon);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            _valve.Invoke(SaveFile);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            _valve.Invoke(Print);
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            _valve.Invoke(RefreshPage);
        }

        private void emailButton_Click(object sender, EventArgs e)
        {
            _valve.Invoke(SendEmail);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, _model.HelpFilePath, HelpNavigator.TopicId, _model.HelpFileId);
        }
    }
}
