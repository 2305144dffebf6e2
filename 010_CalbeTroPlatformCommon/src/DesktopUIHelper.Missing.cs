using CalbeTro.Platform.DotNet;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUI;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;
using CalbeTroCommon;

namespace CalbeTro.Platform.Common
{
    public partial class DesktopUIHelper
    {
        #region Commands

        public ISBDCommand RegisterCommand(ISBDUserInterfaceService oUIService, CommandDescriptor oDescriptor)
        {
            ISBDCommand oCommand;
            // Only buttons, popup buttons and labels can be created. Any other type,
            // DALRONOCommandType_ProgressBar among them, is logged and gives null, which callers
            // must check.
            switch (oDescriptor.Type)
            {
                case DALRONOCommandType.DALRONOCommandType_Button:
                    oCommand = new CCommandButtonClass();
                    break;
                case DALRONOCommandType.DALRONOCommandType_ButtonPopup:
                    oCommand = new CCommandButtonPopupClass();
                    break;
                case DALRONOCommandType.DALRONOCommandType_Label:
                    oCommand = new CCommandLabelClass();
                    break;
                default:
                    _strMessage = "CalbeTro.Platform.Common.DesktopUIHelper.RegisterCommand: unsupported command type " + oDescriptor.Type;
                    SBDLogger.Log(LogLevel.LogLevelError, _strMessage);
                    return null;
            }

            ((ISBDCommand2)oCommand).Name = oDescriptor.Name;
            oCommand.Visible = oDescriptor.Visible;
            oCommand.Enabled = oDescriptor.Enabled;
            oCommand.HotKey = oDescriptor.HotKey;
            oCommand.HelpContext = oDescriptor.HelpContext;
            // Button-type commands take a caption and a tooltip; labels take only a caption.
            if (oCommand is ISBDCommandButton)
            {
                ((ISBDCommandButton)oCommand).Caption = oDescriptor.Caption;
                ((ISBDCommandButton)oCommand).ToolTip = oDescriptor.ToolTip;
            }
            if (oCommand is ISBDCommandLabel)
            {
                ((ISBDCommandLabel)oCommand).Caption = oDescriptor.Caption;
            }

            object oBefore = null;
            // The position argument is taken by reference, so it needs a variable; null is passed.
            oUIService.Commands.Add(oCommand, ref oBefore);
            return oCommand;
        }

        public ISBDCommand GetCommand(ISBDUserInterfaceService oUIService, string strName)
        {
            // A null service or an empty name gives null without touching the collection.
            if (oUIService == null || string.IsNullOrEmpty(strName))
            {
                return null;
            }
            // The lookup key is passed by reference as an object, hence the boxed copy of the
            // name.
            object oName = strName;
            return oUIService.Commands.get_Item(ref oName);
        }

        #endregion

        #region Options

        public ISBDOption GetMenuOption(ISBDUserInterfaceService oUIService, string strCommand)
        {
            ISBDMenuService oMenuService = (ISBDMenuService)oUIService.GetService(SBD_CLSID.CalbeTroPlatform_Menu_Service);
            // A missing menu service or an empty command name gives null.
            if (oMenuService == null || string.IsNullOrEmpty(strCommand))
            {
                return null;
            }
            object oIndex = strCommand;
            ISBDOptions oOptions;
            // The options collection handed back through the out parameter is not used.
            return oMenuService.Options.Find(ref oIndex, out oOptions);
        }

        #endregion
    }
}
