using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Resources = CalbeTro.Platform.Surveys.Properties.Resources;

namespace CalbeTro.Platform.Surveys.UI
{
    /// <summary>
    /// Asks the user to take part in a survey: now (Yes), never again (No) or later (Defer). OK
    /// closes it with DialogResult.OK and the choice in Result; Cancel or closing it gives no choice.
    /// </summary>
    public partial class PromptForm : Form
    {
        /// <summary>
        /// The fixed Guid gives the enum a stable identity for COM. COM callers see the numbers 0
        /// to 2, so the member order must stay.
        /// </summary>
        [Guid("7B063C44-49CF-40D1-B696-FA1707B3498D")]
        [ComVisible(true)]
        public enum PromptResultEnum
        {
            Yes,
            No,
            Defer
        }

        private string _helpFilePath;

        public PromptForm(CultureInfo culture, string surveyName, string companyName)
        {
            // The culture is set before InitializeComponent and before any resource is read, so
            // every caption comes in that culture. Resources.Culture is static and stays set for
            // later lookups.
            Resources.Culture = culture;
            InitializeComponent();
            // null and empty both put an empty string in place of the placeholder.
            string company = string.IsNullOrEmpty(companyName) ? "" : companyName;
            Text = Resources.PromptTitleCaption;
            oHeadingLabel.Text = Resources.HaveYourSayCaption;
            oPromptLabel.Text = string.Join(Environment.NewLine + Environment.NewLine,
                new[] { Resources.PromptCaption, Resources.Prompt1, Resources.Prompt2, Resources.Prompt3 }).Replace(Resources.CompanyPlaceholder, company);
            oYesRadio.Text = Resources.YesCaption;
            oNoRadio.Text = Resources.NoCaption;
            oDeferRadio.Text = Resources.DeferCaption;
            oOkButton.Text = Resources.YesButton;
            oCancelButton.Text = Resources.NoButton;
            oHelpLink.Text = Resources.HelpCaption;
            oPrivacyLink.Text = Resources.PrivacyCaption;
            SurveyName = surveyName;
        }

        public string SurveyName { get; private set; }

        public string HelpFilePath
        {
            set { _helpFilePath = value; }
        }

        public PromptResultEnum Result
        {
            // Yes starts checked. When neither Yes nor No is checked, the answer is Defer.
            get { return oYesRadio.Checked ? PromptResultEnum.Yes : oNoRadio.Checked ? PromptResultEnum.No : PromptResultEnum.Defer; }
        }

        private void oOkButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void oHelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Without a help file path, the link does nothing.
            if (!string.IsNullOrEmpty(_helpFilePath))
                Help.ShowHelp(this, _helpFilePath);
        }

        private void oPrivacyLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(Resources.PrivacyLink);
        }
    }
}
