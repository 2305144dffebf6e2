// Stand-in for the desktop program SBDDesktop (absent): its native application registers itself with the
// software update service at start, as the product did, when the desktop's environment gives its update
// attributes: DESKTOP_UPDATE_ATTRIBUTES="ProductVersion=25.0.1;AutomatedCheckFrequencyOverride=2" (with the
// application's help-file attribute added).
using System;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTroPlatform;
using CalbeTroPlatformInterfaces;
using MelvoMex;

namespace DesktopHost
{
    public partial class Desktop
    {
        public const string UpdateAttributesVariable = "DESKTOP_UPDATE_ATTRIBUTES";

        private void RegisterForUpdates(ISBDApplication application)
        {
            string text = Environment.GetEnvironmentVariable(UpdateAttributesVariable);
            ISoftwareUpdateService updates = GetService(DALRONO_CLSID.CalbeTroPlatform_SoftwareUpdate_Service) as ISoftwareUpdateService;
            if (text == null || updates == null) return;
            ISBDAttributes2 attributes = new CAttributesClass();
            foreach (string pair in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                object value = parts.Length > 1 ? parts[1] : string.Empty;
                attributes.Add(parts[0], ref value);
            }
            object help = application.Attributes[CalbeTro.Platform.Common.HelpFileHelper.ATTRIB_HELP_FILE_NAME];
            if (help != null) attributes.Add(CalbeTro.Platform.Common.HelpFileHelper.ATTRIB_HELP_FILE_NAME, ref help);
            updates.RegisterAttributes(application, attributes);
            Console.WriteLine("registered for updates {0} ({1})", application.Name, string.Join(", ", attributes.Keys));
        }
    }
}
