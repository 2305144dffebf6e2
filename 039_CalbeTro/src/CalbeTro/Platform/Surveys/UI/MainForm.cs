using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Resources = CalbeTro.Platform.Surveys.Properties.Resources;

namespace CalbeTro.Platform.Surveys.UI
{
    /// <summary>
    /// The survey window: a browser showing the start page, then the survey at the address the
    /// survey service gives. The address shown is kept in the status line. The survey counts as
    /// completed when the browser leaves the survey's address for another page (the survey's
    /// closing page) or the user closes the window from that page.
    /// </summary>
    public partial class MainForm : Form
    {
        public delegate void SurveyCompletedHandler(ISurvey survey);

        public event SurveyCompletedHandler SurveyCompleted;

        private readonly ISurvey _survey;
        private string _surveyUrl;
        private bool _completed;

        public MainForm(CultureInfo culture, ISurvey survey)
        {
            _survey = survey;
            InitializeComponent();
            Text = survey == null ? "" : survey.SurveyName ?? "";
            oCloseButton.Text = Resources.CloseSurveyCaption;
        }

        internal ISurvey Survey
        {
            get { return _survey; }
        }

        /// <summary>Shows a page handed in as a stream (the start page).</summary>
        public void Stream(Stream stream)
        {
            oBrowser.DocumentStream = stream;
            oAddressLabel.Text = Resources.start;
        }

        public void ShowUrl(string url)
        {
            _surveyUrl = url;
            oAddressLabel.Text = url;
            oBrowser.Navigate(url);
        }

        public void DisplayError()
        {
            oBrowser.DocumentText = Resources.error;
            oAddressLabel.Text = Resources.error;
        }

        private void oBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (_surveyUrl != null && e.Url != null && e.Url.ToString() != _surveyUrl && !_completed)
            {
                _completed = true;
                oAddressLabel.Text = e.Url.ToString();
                if (SurveyCompleted != null)
                    SurveyCompleted(_survey);
            }
        }

        private void oCloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
