using System;
using System.Windows.Forms;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    /// <summary>
    /// The update window as its own program, started by the update service with the window's command
    /// (install, showinstallaftershutdown, ...) and an optional /help:"file" argument.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm oMainForm = new MainForm(args.Length > 0 ? args[0] : MainForm.COMMAND_SHOWCHECKINGFORUPDATES);
            foreach (string strArg in args)
            {
                if (strArg.StartsWith(MainForm.PARAM_HELP, StringComparison.OrdinalIgnoreCase))
                {
                    oMainForm.HelpFilePath = strArg.Substring(MainForm.PARAM_HELP.Length).Trim('"');
                }
            }
            Application.Run(oMainForm);
        }
    }
}
