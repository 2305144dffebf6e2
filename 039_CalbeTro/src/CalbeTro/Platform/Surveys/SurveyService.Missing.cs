using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using CalbeTro.Platform.Surveys.UI;

namespace CalbeTro.Platform.Surveys
{
    public partial class SurveyService
    {
        /// <summary>
        /// The current user's open survey window for the application's survey (matched on the
        /// application name the service wrote into its attributes); null when there is none.
        /// </summary>
        private MainForm FindMainWindow(ISBDApplication app, out ISBDWindow foundWindow)
        {
            foundWindow = null;
            List<ISBDWindow> windows;
            if (app == null || !lWindows.TryGetValue(Settings.Current.UserName, out windows))
                return null;
            string application = app.Attributes[c_Survey_Application_Attribute] as string;
            foreach (ISBDWindow window in windows)
            {
                MainForm form = Control.FromHandle(window.hWnd) as MainForm;
                if (form != null && form.Survey != null && form.Survey.Application == application)
                {
                    foundWindow = window;
                    return form;
                }
            }
            return null;
        }
    }
}
