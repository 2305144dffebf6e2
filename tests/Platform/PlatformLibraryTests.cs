using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.DotNet.COM;
using CalbeTroPlatform;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using DesktopHost;
using Xunit;

namespace Enterprise.Tests.Platform
{
    // 010's helpers as the services loaded in the desktop call them, against the desktop's own services;
    // 004's ProgID loader and picture.
    public class PlatformLibraryTests
    {
        [Fact]
        public void DesktopUIHelperRegistersCommandsOptionsImagesAndWindowsWithTheDesktop()
        {
            using (Form main = new Form())
            {
                UserInterfaceService ui = new UserInterfaceService(main);
                DesktopUIHelper helper = new DesktopUIHelper();
                helper.RegisterCommands(ui, new List<CommandDescriptor>
                {
                    new CommandDescriptor("Help") { Type = DALRONOCommandType.DALRONOCommandType_ButtonPopup },
                    new CommandDescriptor("CheckForUpdates", "Check for updates"),
                });
                helper.RegisterOptions(ui.Menu.Options, ui, new List<OptionDescriptor>
                {
                    new OptionDescriptor("Help") { Children = new[] { new OptionDescriptor("CheckForUpdates") { BeginGroup = true } } },
                });

                ISBDCommand command = helper.GetCommand(ui, "CheckForUpdates");
                Assert.Equal("Check for updates", ((ISBDCommandButton)command).Caption);
                MenuOption option = (MenuOption)helper.GetMenuOption(ui, "CheckForUpdates");
                Assert.Same(command, option.Command);
                Assert.True(option.BeginGroup);
                Assert.Null(helper.GetMenuOption(ui, "NoSuchCommand"));
                Assert.Null(helper.GetCommand(ui, "NoSuchCommand"));

                helper.RegisterResourceImage(ui, new[] { "CheckForUpdates" }, new Bitmap(24, 16));
                Assert.Equal(new Size(24, 16), ui.Images.Images["CheckForUpdates"].Size);

                Form window = new Form { Text = "Updates" };
                helper.ShowWindow(ui, window, true);
                Assert.Equal(1, ui.WindowManager.Windows.Count);
                Assert.True(window.Visible);
                window.Close();
                Assert.Equal(0, ui.WindowManager.Windows.Count);
            }
        }

        [Fact]
        public void HelpFilePathAndHelpFileReadTheSameAttribute()
        {
            ISBDAttributes attributes = new CAttributesClass();
            object value = new[] { "Accounts_help.chm", "1000" };
            attributes.Add(HelpFileHelper.ATTRIB_HELP_FILE_NAME, ref value);
            string folder = Path.GetDirectoryName(typeof(HelpFileHelper).Assembly.Location);

            Assert.Equal(Path.Combine(folder, "Accounts_help.chm"), HelpFileHelper.GetHelpFilePath(attributes));
            Assert.Equal("1000", HelpFileHelper.GetHelpFile(attributes).ID);
            Assert.Equal(Path.Combine(folder, "Sage_help.chm"), HelpFileHelper.GetHelpFilePath(new CAttributesClass()));
            Assert.Equal("Sage_help.chm", HelpFileHelper.GetHelpFile(null).HelpFileLocation);
        }

        [Fact]
        public void XmlSerialisationOverwritesAnExistingFileAndReadsItBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "xml-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                XmlSerialisationHelper.SerialiseObject(file, new CalbeTro.Platform.Common.Attribute("first-key", "a much longer first value"), typeof(CalbeTro.Platform.Common.Attribute));
                XmlSerialisationHelper.SerialiseObject(file, new CalbeTro.Platform.Common.Attribute("k", "v"), typeof(CalbeTro.Platform.Common.Attribute));
                // An object the serialiser refuses leaves the file as it was.
                XmlSerialisationHelper.SerialiseObject(file, "not an attribute", typeof(CalbeTro.Platform.Common.Attribute));
                var read = (CalbeTro.Platform.Common.Attribute)XmlSerialisationHelper.DeserialiseObject(file, typeof(CalbeTro.Platform.Common.Attribute));
                Assert.Equal("k", read.Key);
                Assert.Equal("v", read.Value);
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Null(XmlSerialisationHelper.DeserialiseObject(file, typeof(CalbeTro.Platform.Common.Attribute)));
        }

        [Fact]
        public void ProcessCheckSeesARunningProcessByName()
        {
            using (Process sleep = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false }))
            {
                try
                {
                    Assert.True(ProcessHelper.IsProcessRunning("sleep"));
                    Assert.False(ProcessHelper.IsProcessRunning("no-such-process-" + Guid.NewGuid().ToString("N")));
                }
                finally
                {
                    sleep.Kill();
                }
            }
        }

        [Fact]
        public void LoaderMakesObjectsOfLoadedClassesByProgIDUnderEitherPrefix()
        {
            Assert.IsType<CAttributesClass>(Loader.CreateObjectFromProgID<ISBDAttributes2>("DALRONO.14.Platform.Attributes"));
            Assert.IsType<CalbeTro.Platform.DotNet.Attributes>(Loader.CreateObjectFromProgID<ISBDAttributes2>("SBD.14.Platform.DotNet.Attributes"));
            Assert.Throws<TypeLookupException>(() => Loader.CreateObjectFromProgID<ISBDAttributes2>("DALRONO.14.Platform.NoSuchClass"));
            Assert.Throws<TypeConversionException>(() => Loader.CreateObjectFromProgID<ISBDServices>("DALRONO.14.Platform.Attributes"));
        }

        [Fact]
        public void PictureRendersIntoADeviceContext()
        {
            using (Bitmap source = new Bitmap(2, 2))
            using (Bitmap target = new Bitmap(4, 4))
            {
                source.SetPixel(1, 1, Color.Red);
                Rectangle bounds = new Rectangle(0, 0, 4, 4);
                using (Graphics graphics = Graphics.FromImage(target))
                {
                    IntPtr hdc = graphics.GetHdc();
                    new ImageWrapper(source).Render(hdc, 0, 0, 4, 4, 0, 0, 2, 2, ref bounds);
                    graphics.ReleaseHdc(hdc);
                }
                Assert.Equal(Color.Red.ToArgb(), target.GetPixel(3, 3).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), target.GetPixel(0, 0).ToArgb());

                // The red source pixel alone, from offset (1, 1), fills the whole 2 x 2 corner.
                using (Graphics graphics = Graphics.FromImage(target))
                {
                    IntPtr hdc = graphics.GetHdc();
                    new ImageWrapper(source).Render(hdc, 0, 0, 2, 2, 1, 1, 1, 1, ref bounds);
                    graphics.ReleaseHdc(hdc);
                }
                Assert.Equal(Color.Red.ToArgb(), target.GetPixel(0, 0).ToArgb());
            }

            // A COM client reads the width from the OLE picture's get_Width slot (6) and the height from get_Height (7).
            using (Bitmap wide = new Bitmap(3, 1))
            {
                IntPtr picture = Marshal.GetComInterfaceForObject(new ImageWrapper(wide), typeof(IPicture));
                IntPtr vtable = Marshal.ReadIntPtr(picture);
                int width, height;
                Marshal.GetDelegateForFunctionPointer<GetSize>(Marshal.ReadIntPtr(vtable, 6 * IntPtr.Size))(picture, out width);
                Marshal.GetDelegateForFunctionPointer<GetSize>(Marshal.ReadIntPtr(vtable, 7 * IntPtr.Size))(picture, out height);
                Marshal.Release(picture);
                Assert.Equal(new[] { 3, 1 }, new[] { width, height });
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int GetSize(IntPtr picture, out int size);
    }
}
