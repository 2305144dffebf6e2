using System;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model.Interfaces
{
    /// <summary>The machine the updates are installed on, as far as restarting it.</summary>
    public interface IOperatingSystem
    {
        void Restart();
    }

    /// <summary>The user's answer to the restart question (None: not answered, which restarts nothing).</summary>
    public enum UserResponse
    {
        None,
        Yes,
        No
    }

    /// <summary>Asks whether to restart after an install that needs it, and restarts on Yes.</summary>
    public class SystemRestart
    {
        private readonly IOperatingSystem _oOperatingSystem;

        public SystemRestart(IOperatingSystem oOperatingSystem)
        {
            _oOperatingSystem = oOperatingSystem;
        }

        public void Run(Func<UserResponse> oAskUser)
        {
            if (oAskUser() == UserResponse.Yes)
            {
                _oOperatingSystem.Restart();
            }
        }
    }
}
