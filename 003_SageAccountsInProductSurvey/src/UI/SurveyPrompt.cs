/*
 * Modal dialog that shows a survey's title and description and records which of three buttons was
 * pressed; each click handler sets PromptResult and then closes the form, and the caller reads
 * PromptResult once ShowDialog returns.
 */
using System;
using System.Windows.Forms;

namespace Sage.Accounts.InProductSurvey.UI
{
    public enum SurveyPromptResult
    {
        ShowNow,
        ShowLater,
        DontPromptAgain
    }

    public partial class SurveyPrompt : Form
    {
        public SurveyPrompt(string title, string description)
        {
            // Default when the form closes without a button click, such as from the title bar; the
            // caller then marks the survey Ignored.
            PromptResult = SurveyPromptResult.DontPromptAgain;

            InitializeComponent();

            // Replaces the designer's fixed caption with the survey's title.
            Text = title;
            Title.Text = title;
            Description.Text = description;
        }

        public SurveyPromptResult PromptResult { get; private set; }

        private void NowButton_Click(object sender, EventArgs e)
        {
            PromptResult = SurveyPromptResult.ShowNow;
            Close();
        }

        private void LaterButton_Click(object sender, EventArgs e)
        {
            PromptResult = SurveyPromptResult.ShowLater;
            Close();
        }

        private void NeverButton_Click(object sender, EventArgs e)
        {
            PromptResult = SurveyPromptResult.DontPromptAgain;
            Close();
        }
    }
}
