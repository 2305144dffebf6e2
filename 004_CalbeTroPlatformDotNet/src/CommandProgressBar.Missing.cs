using CalbeTroPlatformUIInterfaces;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.DotNet
{
    public partial class CommandProgressBar
    {
        // Internal Constructor
        internal CommandProgressBar(ISBDApplication application, string name, bool visible, bool enabled, string hotkey)
            : base(application, name, visible, enabled, hotkey, DALRONOCommandType.DALRONOCommandType_ProgressBar)
        {
        }
    }
}
