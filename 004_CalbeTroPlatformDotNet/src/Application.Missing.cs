using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{
    public abstract partial class Application
    {
        // Get a registered command by name; null for no name or an unknown one
        protected ISBDCommand GetCommand(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            object lName = name;
            return UIService.Commands.get_Item(ref lName);
        }
    }
}
