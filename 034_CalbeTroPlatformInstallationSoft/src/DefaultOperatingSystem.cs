/*
 * Implements IOperatingSystem by asking the host to reboot at once through the external shutdown
 * command.
 */
namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    using CalbeTro.Platform.Installation.SoftwareUpdates.Model.Interfaces;

    public class DefaultOperatingSystem : IOperatingSystem
    {
        public void Restart()
        {
            // The arguments request a restart with zero delay; Process.Start returns without
            // waiting for the reboot.
            System.Diagnostics.Process.Start("shutdown", "-r -t 0");
        }
    }
}
