// Stands in for the desktop UI's command coclasses (CalbeTroPlatformUI). Invoking a command tells the UI
// service's listeners (InvokeCommand, Source = the command), which may cancel it, then hands it to the
// owning application's ApplicationUserInterfaceService.
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace CalbeTroPlatformUI
{
    public abstract class CCommandClass : ISBDCommand2
    {
        private readonly ISBDAttributes _attributes = new CalbeTroPlatform.CAttributesClass();

        protected CCommandClass()
        {
            Visible = true;
            Enabled = true;
        }

        public ISBDApplication Application { get; set; }
        public string Name { get; set; }
        public ISBDAttributes Attributes { get { return _attributes; } }
        public bool Visible { get; set; }
        public string HotKey { get; set; }
        public bool Enabled { get; set; }
        public int HelpContext { get; set; }

        public object InvokeCommand(ISBDAttributes Attributes)
        {
            ISBDService ui = Application != null ? Application.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service) : UserInterface;
            object source = this;
            ISBDAttributes arguments = new CalbeTroPlatform.CAttributesClass();
            object attributes = Attributes;
            arguments.Add("Command", ref source);
            arguments.Add("Attributes", ref attributes);
            if (ui is ISBDOperationNotify2)
            {
                if (!((ISBDOperationNotify2)ui).OnOperationInvokedEx(DALRONOOperationType.DALRONOOperationType_InvokeCommand, this, arguments))
                    return null;
            }
            else if (ui is ISBDOperationNotify)
            {
                ((ISBDOperationNotify)ui).OnOperationInvoked(DALRONOOperationType.DALRONOOperationType_InvokeCommand, this, arguments);
            }

            ISBDApplicationUserInterfaceService target = Application == null ? null :
                Application.GetService(DALRONO_CLSID.CalbeTroPlatform_ApplicationUserInterface_Service) as ISBDApplicationUserInterfaceService;
            return target != null ? target.InvokeCommand(this, Attributes) : null;
        }

        /// <summary>The desktop's UI service, told of commands that belong to no application.</summary>
        public static ISBDService UserInterface { get; set; }
    }

    public class CCommandButtonClass : CCommandClass, ISBDCommandButton
    {
        public string Caption { get; set; }
        public string ToolTip { get; set; }
    }

    public class CCommandButtonPopupClass : CCommandButtonClass { }

    public class CCommandLabelClass : CCommandClass, ISBDCommandLabel
    {
        public string Caption { get; set; }
        public uint ForeColor { get; set; }
        public uint BackColor { get; set; }
        public DALRONOLabelAlignment Alignment { get; set; }
    }

    public class CCommandImageClass : CCommandClass, ISBDCommandImage { }

    public class CCommandProgressBarClass : CCommandClass, ISBDCommandProgressBar
    {
        public ISBDCommand CancelCommand { get; set; }
        public int Max { get; set; }
        public int Current { get; set; }
    }

    public class CCommandWebLinkUrlClass : CCommandButtonClass, ISBDCommandWebLinkUrl
    {
        public string Target { get; set; }
        public DALRONOWindowType Style { get; set; }
    }

    public class CCommandWebLinkUrlFileClass : CCommandWebLinkUrlClass { }

    public class CCommandWebLinkDownloadClass : CCommandButtonClass, ISBDCommandWebLinkDownload
    {
        public string Target { get; set; }
        public string Destination { get; set; }
    }

    public class CCommandCustomControlClass : CCommandClass, ISBDCommandCustomControl
    {
        public ISBDCustomControlFactory Factory { get; set; }
    }
}
