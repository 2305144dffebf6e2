/*
 * Command that adds nothing to the base; its only distinction is the fixed CommandImage type.
 */
using CalbeTroPlatformUIInterfaces;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.DotNet
{
    public class CommandImage : Command, ISBDCommandImage
    {
        internal CommandImage(ISBDApplication application, string name, bool visible, bool enabled, string hotkey)
            : base(application, name, visible, enabled, hotkey, DALRONOCommandType.DALRONOCommandType_CommandImage)
        {
        }
    }
}
