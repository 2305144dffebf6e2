// Stand-in for the desktop program SBDDesktop (absent): its native application registers itself with the
// software update service at start, as the product did, when the desktop's environment gives its update
// attributes: DESKTOP_UPDATE_ATTRIBUTES="ProductVersion=25.0.1;AutomatedCheckFrequencyOverride=2" (with the
// application's help-file attribute added). Like the product, it asks for the product feeds (step --feeds)
// and reads them when the service invokes ProductFeedFound; step --menu prints the menu as it stands. Its
// FileExit command (App.config's Commands), which the service invokes for "install now", closes the desktop.
using System;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTroPlatform;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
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
            UI.Add(new FeedReader { Service = updates as ISoftwareUpdateService2 });
            UI.Add(new FileExit { Desktop = this });
        }

        private bool UpdateStep(string step)
        {
            ISoftwareUpdateService2 updates = GetService(DALRONO_CLSID.CalbeTroPlatform_SoftwareUpdate_Service) as ISoftwareUpdateService2;
            if (step == "--feeds" && updates != null) updates.ManualUpdateFeeds();
            else if (step == "--menu")
            {
                Console.WriteLine("menu:");
                BuildMenu(true);
            }
            else return false;
            return true;
        }

        /// <summary>File > Exit: closes the desktop.</summary>
        private class FileExit : ISBDOperationNotify
        {
            public Desktop Desktop;

            public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
            {
                ISBDCommand command = Source as ISBDCommand;
                if (Type == DALRONOOperationType._dalrono_op_InvokeCommand && command != null && command.Name == "FileExit") Desktop._main.Close();
            }
        }

        /// <summary>Reads the product feeds when the service says new ones came.</summary>
        private class FeedReader : ISBDOperationNotify
        {
            public ISoftwareUpdateService2 Service;

            public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
            {
                ISBDCommand command = Source as ISBDCommand;
                if (Type != DALRONOOperationType._dalrono_op_InvokeCommand || command == null || command.Name != "ProductFeedFound") return;
                for (int i = 0; i < Service.Count; i++)
                    Console.WriteLine("product feed {0}: {1}", Service.GetAtIndex(i).Key, Service.GetAtIndex(i).Value);
            }
        }
    }
}
