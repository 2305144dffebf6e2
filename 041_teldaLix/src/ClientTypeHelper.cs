namespace teldaLix
{
    public class ClientTypeHelper
    {
        /// <summary>
        /// Maps each client type to a fixed name. MelroLor has no case and returns "Unknown", as do
        /// Unknown and any value outside the enum. BackgroundBO maps to a longer name than its enum
        /// member.
        /// </summary>
        public static string ToString(ClientType ct)
        {
            switch (ct)
            {
                case ClientType.Accounts:
                    return "Accounts";
                case ClientType.DriveNotifications:
                    return "DriveNotifications";
                case ClientType.NetDiagTool:
                    return "NetDiagTool";
                case ClientType.SDO:
                    return "SDO";
                case ClientType.BackupManager:
                    return "BackupManager";
                case ClientType.BackupStandalone:
                    return "BackupStandalone";
                case ClientType.RestoreStandalone:
                    return "RestoreStandalone";
                case ClientType.CheckDataStandalone:
                    return "CheckDataStandalone";
                case ClientType.UnitTests:
                    return "UnitTests";
                case ClientType.BackgroundBO:
                    return "BackgroundBusinessObjects";

                default:
                    return "Unknown";
            }
        }

    }
}
