// The README's example .NET application for the desktop (part 004 has no application of its own): it
// registers commands, menu options, an image strip and a window; the desktop loads it by its [Guid].
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalbeTro.Platform.DotNet;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace DesktopHost
{
    [Guid("3A5E2F4C-8D1B-4E6A-9C7F-2B1D0E9A8C61")]
    public class ExampleApplication : CalbeTro.Platform.DotNet.Application
    {
        public override Guid Identifier { get { return new Guid("3A5E2F4C-8D1B-4E6A-9C7F-2B1D0E9A8C61"); } }
        public override string Name { get { return "Example"; } }

        public override void Startup()
        {
            RegisterCommands(new[]
            {
                new CommandDescriptor("ExampleMenu", "&Example") { Type = DALRONOCommandType.DALRONOCommandType_ButtonPopup },
                new CommandDescriptor("ExampleHello", "Say hello"),
                new CommandDescriptor("ExampleWindow", "Open window"),
                new CommandDescriptor("ExampleServices", "Services"),
            });
            OptionDescriptor menu = new OptionDescriptor("ExampleMenu")
            {
                Children = new[] { new OptionDescriptor("ExampleHello"), new OptionDescriptor("ExampleWindow") { BeginGroup = true }, new OptionDescriptor("ExampleServices") },
            };
            AddOptions(((ISBDMenuService)UIService.GetService(DALRONO_CLSID.CalbeTroPlatform_Menu_Service)).Options, new[] { menu });

            // an image strip of two 16x16 images, one per command
            using (Bitmap strip = new Bitmap(32, 16))
            using (Graphics graphics = Graphics.FromImage(strip))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.SteelBlue);
                graphics.FillRectangle(Brushes.Gold, 16, 0, 16, 16);
                strip.Save(stream, ImageFormat.Bmp);
                stream.Position = 0;
                RegisterImages(stream, new[] { "ExampleHello", "ExampleWindow" }, DALRONOImageState.DALRONOImageState_Normal);
            }
        }

        public ExampleApplication()
        {
            // the help file the desktop's helpers find for this application: location and topic
            object helpFile = new[] { "Example_help.chm", "2000" };
            Attributes.Add("__SBD__DesktopHelpFileName", ref helpFile);
        }

        public object OnExampleHello(ISBDCommand command, ISBDAttributes attributes)
        {
            DALRONOLogger.Log(CalbeTroCommon.LogLevel.LogLevel_Info, "Example: hello from " + Name);
            return "Hello from " + Name;
        }

        public object OnExampleServices(ISBDCommand command, ISBDAttributes attributes)
        {
            // the application's own services come first, then the desktop's (through its site)
            ISBDService own = GetService(DALRONO_CLSID.CalbeTroPlatform_ApplicationUserInterface_Service);
            ISBDService desktop = GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            return string.Format("own: {0}; through its site: {1}; desktop: {2}", own.Name,
                own.Site.GetService(own.Identifier).Name, desktop.Name);
        }

        public object OnExampleWindow(ISBDCommand command, ISBDAttributes attributes)
        {
            Form form = new Form { Text = "Example window" };
            TextBox text = new TextBox { Text = "typed text", Dock = DockStyle.Top };
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) => { Console.WriteLine("example window OK: {0}", text.Text); form.Close(); };
            form.Controls.Add(text);
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            form.ActiveControl = text;
            ShowWindow(form, true);
            return "window shown";
        }
    }
}
