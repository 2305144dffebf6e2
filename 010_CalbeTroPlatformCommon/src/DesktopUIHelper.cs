/*
 * Registers UI pieces with a user interface service. Commands go one at a time through
 * RegisterCommand. Images are read into a byte array, wrapped in a CSimpleByteStream and handed to
 * the image service fetched from the UI service. Options are built from descriptors, with child
 * descriptors handled recursively under each new option. Windows are wrapped and added to the
 * window manager service.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using CalbeTro.Platform.DotNet;
using CalbeTroPlatformUI;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;
using CalbeTroCommon;

namespace CalbeTro.Platform.Common
{
    public partial class DesktopUIHelper
    {
        internal const string COMMAND_METHOD = "{AB3042BE-2AEE-437e-B5A6-8501861BE1ED}";
        private string _strMessage;

        #region Commands

        /// <summary>
        /// Descriptors are registered in list order.
        /// </summary>
        public void RegisterCommands(ISBDUserInterfaceService oUIService, List<CommandDescriptor> oCommandDescriptors)
        {
            foreach (CommandDescriptor oCommandDescriptor in oCommandDescriptors)
            {
                RegisterCommand(oUIService, oCommandDescriptor);
            }
        }

        #endregion

        #region Images

        public void RegisterResourceImage(ISBDUserInterfaceService oUIService, string[] strCommands, Bitmap oBitmap)
        {
            CSimpleByteStream oSimpleByteStream = new CSimpleByteStream();
            MemoryStream oMemoryStream = new MemoryStream();
            // The bitmap is encoded as BMP in memory, and its width and height travel with the
            // bytes to the image service.
            oBitmap.Save(oMemoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
            oSimpleByteStream.Data = oMemoryStream.GetBuffer();
            oMemoryStream.Close();
            ISBDImageService oImageService = (ISBDImageService)oUIService.GetService(SBD_CLSID.CalbeTroPlatform_Image_Service);
            oImageService.LoadFromStream((CalbeTroPlatformUIInterfaces.IStream)oSimpleByteStream, strCommands, oBitmap.Width, oBitmap.Height, 0);
        }

        public void RegisterImages(ISBDUserInterfaceService oUIService, string filename, string[] commands, SBDImageState state)
        {
            // The file is opened read-only with FileShare.Read so other readers can still open it,
            // and the using block closes it once registration returns.
            using (FileStream oFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                RegisterImages(oUIService, oFileStream, commands, state);
            }
        }

        public void RegisterImages(ISBDUserInterfaceService oUIService, Stream stream, string[] commands, SBDImageState state)
        {
            // Image.FromStream consumes the stream and moves its position, so the position is
            // saved and restored to copy the raw bytes from the same point. For example, a stream
            // at position 10 with length 110 gives a 100-byte copy.
            long i64Position = stream.Position;
            Image image = Image.FromStream(stream);
            stream.Position = i64Position;
            long i64Size = stream.Length - stream.Position;
            byte[] oRead = new byte[i64Size];
            long i64Read = 0;

            // Stream.Read may return fewer bytes than requested, so reading repeats until the
            // whole remainder is in the buffer.
            while (i64Read < i64Size)
            {
                i64Read += stream.Read(oRead, (int)i64Read, (int)(i64Size - i64Read));
            }
            CSimpleByteStream oSimpleByteStream = new CSimpleByteStream();
            oSimpleByteStream.Data = oRead;
            ISBDImageService oImageService = (ISBDImageService)oUIService.GetService(SBD_CLSID.CalbeTroPlatform_Image_Service);
            oImageService.LoadFromStream((CalbeTroPlatformUIInterfaces.IStream)oSimpleByteStream, commands, image.Height, image.Height, state);
        }

        #endregion

        #region Options

        /// <summary>
        /// Looks up the command named by the descriptor with GetCommand, then registers the option
        /// for it.
        /// </summary>
        public ISBDOption RegisterOption(ISBDOptions options, ISBDUserInterfaceService oUIService, OptionDescriptor oDescriptor)
        {
            ISBDCommand oCommand = GetCommand(oUIService, oDescriptor.Command);
            return RegisterOption(options, oCommand, oDescriptor);
        }

        public ISBDOption RegisterOption(ISBDOptions oOptions, ISBDCommand oCommand, OptionDescriptor oDescriptor)
        {
            // Add takes its tag by reference; a null tag is passed.
            object oTag = null;
            ISBDOption oOption = oOptions.Add(oCommand, ref oTag);
            if (oDescriptor.BeginGroup)
            {
                oOption.BeginGroup = true;
            }
            // A width or height of -1 leaves the option's own size unchanged.
            if (oDescriptor.Width != -1)
            {
                oOption.Width = oDescriptor.Width;
            }
            if (oDescriptor.Height != -1)
            {
                oOption.Height = oDescriptor.Height;
            }
            return oOption;

        }

        /// <summary>
        /// Registers the options depth-first: each option is added, then its children are
        /// registered into that option's Children collection before the next sibling.
        /// </summary>
        public void RegisterOptions(ISBDOptions oOptions, ISBDUserInterfaceService oUIService, List<OptionDescriptor> oOptionDescriptors)
        {
            foreach (OptionDescriptor oOptionDescriptor in oOptionDescriptors)
            {
                ISBDOption oOption = this.RegisterOption(oOptions, oUIService, oOptionDescriptor);
                if (oOptionDescriptor.Children != null)
                {
                    // The children are copied into a List because the recursive call takes a
                    // List<OptionDescriptor>.
                    List<OptionDescriptor> oChildOptionDescriptors = new List<OptionDescriptor>();
                    foreach (OptionDescriptor oChildDescriptor in oOptionDescriptor.Children)
                    {
                        oChildOptionDescriptors.Add(oChildDescriptor);
                    }
                    this.RegisterOptions(oOption.Children, oUIService, oChildOptionDescriptors);
                }
            }
        }

        #endregion

        #region Windows

        /// <summary>
        /// When hosted is true the window is added as a hosted window; otherwise it is added as a
        /// toolbar.
        /// </summary>
        public void ShowWindow(ISBDUserInterfaceService oUIService, IWin32Window form, bool hosted)
        {
            ISBDWindowManagerService oWindowManagerService = (ISBDWindowManagerService)oUIService.GetService(SBD_CLSID.CalbeTroPlatform_WindowManager_Service);
            WindowWrapper oWindowWrapper = new WindowWrapper(oWindowManagerService, form);
            object oTag = null;
            oWindowManagerService.Windows.Add(oWindowWrapper, hosted ? SBDWindowType.SBDWindowType_Hosted : SBDWindowType.SBDWindowType_Toolbar, ref oTag);
        }

        #endregion
    }
}
