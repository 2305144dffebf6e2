// Stand-in for the accounts program's start-up survey check (part 003): it calls InProductSurvey.Initialise, whose
// check runs on its own thread and may show the survey prompt. The verb prints the prompt when it appears, can press
// one of its buttons in the user's place, and prints the saved vault once the check is over.
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sage.Accounts.InProductSurvey;
using Sage.Accounts.InProductSurvey.UI;

namespace AccountsHost
{
    public static partial class Verbs
    {
        static System.Threading.Timer surveyWatch;
        static SurveyPrompt surveyPrompted;

        /// <summary>surveycheck [yes|later|no|close]: the start-up survey check; with no answer a person answers the prompt.</summary>
        public static int SurveyCheck(string[] args)
        {
            string answer = args.Length == 1 ? args[0].ToLowerInvariant() : null;
            if (args.Length > 1 || (answer != null && !new[] { "yes", "later", "no", "close" }.Contains(answer)))
            {
                Console.Error.WriteLine("usage: surveycheck [yes|later|no|close]");
                return 2;
            }
            // The check's thread keeps the process alive; the vault is printed when the process ends after it.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                var surveys = SurveyVault.LoadSurveys().Surveys;
                if (surveys.Count == 0)
                    Console.WriteLine("vault: empty");
                foreach (Survey survey in surveys)
                    Console.WriteLine("vault: " + survey.State + " next=" + survey.NextPromptTime.ToString("s") + " until=" + survey.ValidUntil.ToString("s") + " " + survey.URL + " " + survey.Title);
            };
            surveyWatch = new System.Threading.Timer(_ => AnswerSurveyPrompt(answer), null, 100, 100);
            InProductSurvey.Initialise();
            return 0;
        }

        // Looks for the prompt among the open forms; once it shows, prints it and presses the answer's button on its thread.
        static void AnswerSurveyPrompt(string answer)
        {
            SurveyPrompt prompt;
            try
            {
                prompt = Application.OpenForms.OfType<SurveyPrompt>().FirstOrDefault(f => f.Visible && f.IsHandleCreated);
            }
            catch (InvalidOperationException)
            {
                return; // the list changed while it was read: look again on the next tick
            }
            if (prompt == null || prompt == surveyPrompted)
                return;
            surveyPrompted = prompt;
            prompt.BeginInvoke((Action)(() =>
            {
                Console.WriteLine("prompt: " + prompt.Text + " | " + prompt.Controls.Find("Description", true)[0].Text);
                if (answer == "close")
                    prompt.Close();
                else if (answer != null)
                    ((Button)prompt.Controls.Find(answer == "yes" ? "NowButton" : answer == "later" ? "LaterButton" : "NeverButton", true)[0]).PerformClick();
            }));
        }
    }
}
