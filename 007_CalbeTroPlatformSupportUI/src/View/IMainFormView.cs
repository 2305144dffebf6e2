/*
 * Declares the operations that can be called on the main window, on top of IView: showing pages,
 * printing, saving, mailing, launching processes and enabling controls.
 */
using CalbeTro.Platform.Support.Model;

namespace CalbeTro.Platform.Support.UI.View
{
    public interface IMainFormView : IView
    {
        void SetHTMLPage(HtmlPage htmlPage);
        void Print();
        void RefreshPage();
        void CloseForm();
        /// <summary>
        /// ScriptManager passes both URLs and directory paths here.
        /// </summary>
        void CreateProcess(string fileName);
        void ComposeEmail(string emailAddress);
        void SendEmail();
        void SaveFile();
        void SetProgressPage(string progressPage);
        void SetSendingEmailProgressPage(string sendingEmailProgressPage);
        void SetErrorPage(string errorPage);
        void EnableControls(bool enable);
    }
}
