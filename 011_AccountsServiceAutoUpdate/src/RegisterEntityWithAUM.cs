/*
 * Registers or unregisters a service executable in a given install directory with an auto-update
 * manager. It builds one entity for that executable, asks the manager's singleton whether it is
 * already registered, and calls register or unregister only when the state must change.
 */
using System;
using System.IO;
using Sage.Central.AutoUpdateManager;

namespace AccountsServiceAutoUpdate
{
    class RegisterEntityWithAUM
    {
        static void Main(string[] args)
        {
            // Both a switch and an install directory are required, so with fewer arguments only
            // usage is printed.
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: /[i][x] INSTALLDIR");
                Console.WriteLine("Usage: /i Register, /x Unregister");
                return;
            }
            
            bool register = false;
            // Any first argument other than /i, /x included, means unregister.
            if (args[0] == "/i")
                register = true;

            var currentDirectory = args[1];
            // Only trailing invalid path characters are stripped before the directory is resolved
            // to a full path.
            currentDirectory = currentDirectory.TrimEnd(Path.GetInvalidPathChars());
            var keyFile = Path.Combine(Path.GetFullPath(currentDirectory), "sg50svc_v24.exe");
            var version = "24.00.00.00";

            IEntity entity = new Sage.Central.AutoUpdateManager.Entity();
            entity.Command = Command.RegisterOrUpdateEntity;
            entity.ProductId = "Sage.UK.SBD.Accounts.DataService";
            entity.Version = version;
            entity.KeyFile = keyFile;
            entity.Culture = System.Globalization.CultureInfo.CurrentCulture.ToString();
            entity.SerialNumber = "";

            // Registration period 2.5 days
            entity.AutoUpdatePeriod = new TimeSpan(2, 12, 0, 0);

            // If already registered, keep it registered to ensure that your updates are still received.
            if (AutoUpdateManager.Instance.IsRegisteredForAutoUpdates(entity))
            {
                // For uninstallation.
                if (!register)
                {
                    AutoUpdateManager.Instance.UnregisterForAutoUpdates(entity);
                }

                // In register mode an entity that is already registered is left as it is.
                return;
            }

            // If we are not registered then register.
            if (register)
            {
                // This is reached only when the entity is not registered, so unregister mode does
                // nothing here.
                AutoUpdateManager.Instance.RegisterForAutoUpdates(entity);
            }
        }
    }
}
