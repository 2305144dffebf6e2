using CalbeTro.Platform.Support.UI.View;
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Support.UI
{
    /// <summary>
    /// The Guid and ProgId identify this class to COM callers, and members are looked up by name,
    /// so changing either identifier or renaming a public method breaks existing callers.
    /// </summary>
    [Guid("614B93AE-0C2E-47B9-A2AD-B4AC4E53ED94"), ProgId("DALRONO.14.Platform.Support.UI.ScriptManager"), ComVisible(true)]
    public class ScriptManager
    {
        private IMainFormView _mainFormView;
        private IMainFormView MainFormView
        {
            get { return _mainFormView; }
            set { _mainFormView = value; }
        }
        public ScriptManager(IMainFormView mainFormView)
        {
            MainFormView = mainFormView;
        }
        /// <summary>
        /// Trigger a save file menu
        /// </summary>
        public void saveFile()
        {
            MainFormView.SaveFile();
        }

        /// <summary>
        /// Open a relative, absolute or fully qualified url
        /// </summary>
        /// <param name="url">The url to open</param>
        public void openUrl(string url)
        {
            // The url reaches CreateProcess unchanged, as does the directory in showDirectory, so
            // that method alone decides how each is opened.
            MainFormView.CreateProcess(url);
        }
        /// <summary>
        /// Opens the given directory in the default file explorer.
        /// </summary>
        public void showDirectory(string directory)
        {
            MainFormView.CreateProcess(directory);
        }
        /// <summary>
        /// Open the default email client with the specified email address. 
        /// </summary>
        /// <param name="email">The email address to compose a message</param>
        public void composeEmail(string email)
        {
            MainFormView.ComposeEmail(email);
        }
    }
}
