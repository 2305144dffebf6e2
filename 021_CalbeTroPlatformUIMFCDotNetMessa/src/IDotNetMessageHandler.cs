/*
 * Declares the COM-visible contract that DotNetMessageHandler implements, taking a message record
 * by reference.
 */
using System;
using System.Runtime.InteropServices;
using CalbeTroPlatformUIInterfaces;
using System.Windows.Forms;

namespace CalbeTro.Platform.UI.MFC.DotNetMessageHandler
{
    [ComVisible(true)]
    [Guid("BBB78CC4-F812-47E7-BDD2-04EF87777478")]
    public interface IDotNetMessageHandler
    {
        /// <summary>
        /// True means .NET handled the message and wrote its result to lResult.
        /// </summary>
        bool PreTranslateMessage(ref tagSBDMSG message);
    }
}
