/*
 * Describes the installation of one software update: its Guid, file name, display name and which
 * SoftwareUpdateInstallationState it is in (Downloaded, Installing, Installed or Failed).
 */
using System;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    #region ISoftwareUpdateInstallationDetails
    public interface ISoftwareUpdateInstallationDetails
    {
        Guid ID
        {
            get;
            set;
        }

        string Filename
        {
            get;
            set;
        }

        string FriendlyName
        {
            get;
            set;
        }

        SoftwareUpdateInstallationState State
        {
            get;
            set;
        }
    }
    #endregion
}
