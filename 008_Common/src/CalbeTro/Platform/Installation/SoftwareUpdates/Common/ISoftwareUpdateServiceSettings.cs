using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CalbeTro.Platform.Common;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    #region Delegate
    /// <summary>
    /// Delegate for a repostory change.
    /// </summary>
    /// <param name="oSender">Object raising the event.</param>
    /// <param name="oArgs">Event arguments.</param>
    public delegate void RepositoryChangedHandler(object oSender, RepositoryChangedEventArgs oArgs);
    #endregion

    /// <summary>
    /// ISoftwareUpdateServiceSettings provides the set of settings for the software update service
    /// </summary>
    #region ISoftwareUpdateServiceSettings
    public interface ISoftwareUpdateServiceSettings
    {
        #region Events
        /// <summary>
        /// Event raised when the repository changes.
        /// </summary>
        event RepositoryChangedHandler RepositoryChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Defines whether or not to perform automatic checks for software updates.
        /// </summary>
        bool AutoCheck { get; set; }

        /// <summary>
        /// Defines whether or not to perform automatic downloads of software updates.
        /// This is completely independent of installation.
        /// </summary>
        bool AutoDownload { get; set; }

        /// <summary>
        /// Defines whether or not to perform automatic installation.
        /// </summary>
        bool AutoInstall { get; set; }

        /// <summary>
        /// Defines whether or not to ask the user for confirmation if software updates are available.
        /// </summary>
        bool DisplayConfirmation { get; set; }

        /// <summary>
        /// Defines the wait state in which the software updates will occur. Values are: Startup, Shutdown or WhenAvailable.
        /// </summary>
        ApplicationCheckpoint InstallationCheckpoint { get; set; }

        /// <summary>
        /// Gets the list of Applications for which UpdateCheckInformation has been downloaded and not yet consumed by SBD.
        /// </summary>
        Dictionary<string, Attributes> ApplicationUpdateCheckInformation
        {
            // Read-only reference: callers may still change the dictionary's contents, but cannot
            // replace the dictionary itself.
            get;
        }

        /// <summary>
        /// Gets the list of registered applications whose BackgroundUpdateCheck schedules SBD must follow.
        /// </summary>
        Dictionary<string, Attributes> RegisteredApplications
        {
            // Keyed by product ID, matching strProductID in RegisterApplication and
            // UnregisterApplication.
            get;
        }

        /// <summary>
        /// Sets the local or remote location from which software updates are retrieved.
        /// </summary>
        string Repository { get; set; }

        /// <summary>
        /// Read-only here; it is set through ISoftwareUpdateFacade.SetUpdateFrequencyOverride.
        /// </summary>
        string OverrideCheckUpdateFreq { get; }
        #endregion

        #region RegisteredApplicationUpdateTasks
        //BackgroundUpdateTasks Code

        /// <summary>
        /// Registers a client application for running UpdateCheck task by SBD
        /// </summary>
        /// <param name="strProductID">ProductID of the registering application</param>
        /// <param name="oISBDAttributes">A key-value collection of attributes describing how SBD will run UpdateCheck task 
        /// Currently supported Run Types are - "EveryStartup","EveryNDays","EveryNHours","EveryNMinutes"
        /// </param>
        /// <remarks>
        /// Following example shows an instance with "EveryDay" as runtype. Run Type "EveryDay" results in a daily schedule at a randomly selected time of the day. After an app is registered
        /// with SBD, SBD should run its UpdateCheck task at that schedule until the registration is active. Registration is automatically cleared when schedule crosses the Expiration date
        /// in the future.
        /// strStartDate="31/01/2012";
        /// strExpiryDate="04/02/2012"; //Having a far away expiry date causes unnecessary memory leaks.
        /// strStartTime="13:30"; //13:30 format is HH:mm
        /// strEndTime="14:30";    
        /// RunType="NDaily";   //Types supported - NMinute, NHourly, NDaily, Startup
        /// RunInterval="1";
        /// oISBDAttributes=ScheduleAttribute(strStartDate,strExpiryDate,strStartTime,strEndTime,RunType,RunInterval)
        /// oISBDAttributes=ScheduleAttribute(""31/01/2012",04/02/2012","13:30","14:30","NDaily","1");
        /// RegisterApplication("ABC-Crm-100-Net-User-Shell",oISBDAttributes);
        /// </remarks>
        void RegisterApplication(string strProductID, ISBDAttributes2 oISBDAttributes);

        /// <summary>
        /// Removes an existing registration of a client application for SBD's BackgroundUpdateCheck task.
        /// </summary>
        void UnregisterApplication(string strProductID);
        #endregion
    }
    #endregion
}
