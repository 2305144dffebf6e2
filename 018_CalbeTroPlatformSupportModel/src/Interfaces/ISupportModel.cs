/*
 * Contract for a support model that builds support XML and HTML, then saves it, emails it, opens
 * files and serves progress or error pages. CleanUp drops the application provider and raises
 * CleanUpEvent so listeners can release their own state.
 */
using System;
using CalbeTro.Platform.Support.DataProvider.Interfaces;

namespace CalbeTro.Platform.Support.Model.Interfaces
{
    public interface ISupportModel
    {
        void SetXML(string xml);
        HtmlPage GetHTMLPage();
        bool CreateProcess(string fileName);
        IEmailResult SendEmail();                
        bool SaveFile(string filename, ref string error);
        IDataProvider ApplicationDataProvider { get; set;}
        string GetProgressPage();
        string GetSendingEmailProgressPage();
        string GetErrorPage();
     
        string ActiveApplicationName { get; set; }
        void CleanUp();
        event EventHandler CleanUpEvent;
        string HelpFilePath { get; set; }
        string HelpFileId { get; set; }
    }
}
