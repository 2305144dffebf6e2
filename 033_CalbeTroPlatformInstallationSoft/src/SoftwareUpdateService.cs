using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;

using Microsoft.Win32;

using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI;

using CalbeTroCommon;
using MelvoMex;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.Installation.SoftwareUpdates
{
	/// <summary>
	/// An automated service manages the checking and downloading of software product updates.
	/// </summary>
	///
	/// <remarks>
	/// The service can check automatically or manually for software product updates.  Once updates are found for the
	/// product, if the service is set to automatically download then it begins downloading software product updates. The service
	/// works with the Software Updates Facade to change the state of software product updates and control the lifecycle of download jobs.
	/// </remarks>
	[ProgId("DALRONO.14.Platform.Installation.SoftwareUpdateService")]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(ISoftwareUpdateService))]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("DB8A52A8-82FA-4D2B-8BB3-44FEA4B0B2B2")]
	public class SoftwareUpdateService : ISoftwareUpdateService4, ISBDOperationNotify
	{
        private const string SAGE_SOFTWARE_UPDATE_APPLICATION_PROCESS = "CalbeTro.Platform.Installation.SoftwareUpdates.UI";
        private const string SAGE_SOFTWARE_UPDATE_APPLICATION = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.exe";

        private const string SAGE_SOFTWARE_UPDATE_TASK = "Sage Software Updates";
        private const string SERVICE_NAME = "Software Update Service";

        private const string AUTO_UPDATE_TEMP_DIRECTORY = "PLTEMP";

        /// <summary>
        /// Text of a command to show a setting form
        /// </summary>
		public const String SETTINGS = "Settings";
        /// <summary>
        /// Text of a command to show helps
        /// </summary>
		public const String HELP = "Help";
        /// <summary>
        /// name of __DALRONO_DesktopLoaded command
        /// </summary>
		public const String DESKTOPLOADED = "__DALRONO_DesktopLoaded"; //ConsoleController is sending DesktopLoaded instead of AfterDesktopLoaded
        /// <summary>
        /// Name of a command to check for any software updates
        /// </summary>
		public const String CHECKFORUPDATES = "CheckForUpdates";
        /// <summary>
        /// Name of a command to display software product update check is completed
        /// </summary>
		public const String UPDATESFOUND = "UpdatesFound";
        public const String CHECKFORFEEDS = "CheckForFeeds";
        public const String PRODUCTFEEDFOUND = "ProductFeedFound";
        public const string WATERMARK_FILENAME = "watermark.xml";
        public enum FrequencyFilterOverrideUnit : int { Minute = 1, Hour = 60 };
        public const string FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE = "SSDPinvoke";
        public const string FREQUENCY_FILTER_OVERRIDE_MANUAL = "manual";
        public const string FREQUENCY_FILTER_OVERRIDE_AUTOMATIC = "automatic";

		public const Int64 FREQUENCY_FILTER_AUTO_CHECK_TIMER = 60000;

		internal const String COMMAND_METHOD = "{AB3042BE-2AEE-437e-B5A6-8501861BE1ED}";

		private static String _strMessage;

		private string _strAction = string.Empty;

        private SoftwareUpdateException _oSoftwareUpdateException;

        private Exception _oException;

		private ISBDApplication _oApplication;

        private ISBDCommand _oUpdatesFoundCommand;

		/// <summary>
		/// Count of number of errors with update check for reporting.
		/// </summary>
        private int _iErrorCount;

		/// <summary>
		/// Software Update Facade including download and install manager mechanisms.
		/// </summary>
        private ISoftwareUpdateFacade _oSoftwareUpdateFacade;

		/// <summary>
		/// Form to show Software Updates Control UI.
		/// </summary>
        private MainForm _oForm;

		/// <summary>
		/// Timer mechanism to check for updates every hour.
		/// </summary>
        private System.Windows.Forms.Timer _oTimer;

		/// <summary>
		/// Destop application object.
		/// </summary>
        private ISBDServiceSite _oSite;

		/// <summary>
		/// Ensure the listener to SETTINGS COMMAND is handled after startup checks occur.
		/// Must not use the normal listener mechanism to control ordering.
		/// </summary>
		private bool _startupChecksComplete = false;

        /// <summary>
        /// If enabled, set the auto check, auto download and auto install settings to true.
        /// </summary>
        private static bool _enableFullAutoUpdates = false;

		/// <summary>
		/// Timer to check for updates again in a specified interval.
		/// </summary>
        protected System.Threading.Timer _oAutoCheckTimer;

        protected System.Threading.Timer _oFeedsTimer;

        protected System.Threading.SynchronizationContext _dispatcher;

        protected List<KeyValuePair<string, string>> _lProductFeeds = new List<KeyValuePair<string, string>>();
        protected DateTime _dtMinDate = DateTime.MinValue;
        protected bool _bAllowUpdate = true;
        protected bool _bFeedsUpdating = false;
        protected int _iFeedsTick = 900000; // 15 minutes
        protected object _oLock = new object();

        private BackgroundWorker _bwManualUpdates;
		private string AutoUpdateTempDirectory
		{
			get
			{
                DeploymentAttributeBuilder builder = new DeploymentAttributeBuilder();
				String temp = Path.Combine(builder.GetFolderPath(),
					AUTO_UPDATE_TEMP_DIRECTORY);
				return temp;
			}
		}
        public BackgroundWorker ManualUpdateWorker
        {
            get
            {
                if (_bwManualUpdates == null)
                {
                    _bwManualUpdates = new BackgroundWorker();
                    _bwManualUpdates.DoWork +=
                        new DoWorkEventHandler(
                        (source, args) =>
                        {
                            UpdateFeeds(new Action(() =>
                            {
                                InvokeNewFeedCommand();
                            }));
                        });
                }

                return _bwManualUpdates;
            }
        }
		/// <summary>
		/// Gets Timer.
		/// </summary>
		/// <value>
		/// System Timer that ticks every hour to check for Software Updates.
		/// </value>
        private System.Windows.Forms.Timer Timer
        {
            get
            {
				if (_oTimer == null)
				{
					_oTimer = new System.Windows.Forms.Timer();
					_oTimer.Interval = 1000 * 60 * 60; // One hour
					_oTimer.Tick += new EventHandler(Timer_Tick);
					_oTimer.Enabled = true;
					_oTimer.Start();
				}
				return _oTimer;
            }
        }

        /// <summary>
		/// Registers a single automatic check timer for the entire SoftwareUpdatesService.
		/// Only the first application that registers starts the timer, regardless of
		/// whether another application has a faster automatic check frequency configured.
		/// </summary>
		/// <param name="strProductID"></param>
        private void StartAutoCheckTimer(string strProductID)
        {
			// Only the first registration creates the timer, and the product ID passed as state is
			// never read by AutoCheckTimer_Tick.
			if (_oAutoCheckTimer == null)
			{
                // Due time and period are both FREQUENCY_FILTER_AUTO_CHECK_TIMER (60,000 ms), so
                // the first tick comes one minute after registration and then one arrives every
                // minute. The actual check rate is governed by CanCheckNow, not by this period.
                _oAutoCheckTimer = new System.Threading.Timer(AutoCheckTimer_Tick, (object)strProductID, FREQUENCY_FILTER_AUTO_CHECK_TIMER, FREQUENCY_FILTER_AUTO_CHECK_TIMER);
			}
        }

		/// <summary>
		/// This method is the callback of the _oAutoCheckTimer_Tick Timer. At each interval, it will:
		/// *) do not trigger if the product is not fully initialized & started (i.e. registered attributes)
		/// *) do not trigger if oFacade.Settings.AutoCheck == false
		/// *) check the last software update check time for the product
		/// *) use the existing method to start the update checks worker if the software update check occurs later than (now - _oAutoCheckTimer_Tick interval)
		/// </summary>
		/// <param name="state"></param>
        protected void AutoCheckTimer_Tick(Object state)
        {
			// This callback runs on a thread-pool thread: the check is posted to the desktop's UI
			// thread captured at desktop load (none yet: the startup sequence has not run either).
			if (_dispatcher == null)
			{
				return;
			}
			_dispatcher.Post(delegate
			{
				// Ticks before AutoCheckForUpdates has finished at least once are ignored, so the
				// minute timer cannot start a check ahead of the startup sequence.
				if ((_startupChecksComplete) && (Facade.Settings.AutoCheck) && (CanCheckNow(CheckForUpdatesType.SoftwareUpdates)))
				{
					this.StartCheckForUpdatesWorker(_oApplication);
				}
			}, null);
        }

        public int Count
        {
            get
            {
                if (_lProductFeeds != null)
                {
                    return _lProductFeeds.Count;
                }

                return 0;
            }
        }

        public bool AllowUpdate
        {
            get
            {
                return _bAllowUpdate;
            }

            set
            {
                _bAllowUpdate = value;
            }
        }

        public int Period
        {
            get
            {
                // Integer division truncates. The default of 900,000 ms reads back as 15, and a
                // tick that is not a whole number of minutes loses its fraction.
                return _iFeedsTick / 1000 / 60;
            }

            set
            {
                int iValue = value < 1 ? 1 : value;

                _iFeedsTick = iValue * 1000 * 60;
                // Setting Period before DesktopLoaded has created _oFeedsTimer throws
                // NullReferenceException. Values below 1 are clamped to 1 minute, so 0 or a
                // negative value gives 60,000 ms.
                _oFeedsTimer.Change(_iFeedsTick, _iFeedsTick);
            }
        }

        public DateTime From
        {
            set
            {
                lock (_oLock)
                {
                    // A new start date discards the cached feeds, so the next UpdateFeeds asks for
                    // everything after this date and refills the list from scratch.
                    _dtMinDate = new DateTime(value.Ticks);
                    _lProductFeeds.Clear();
                }
            }
        }

        public IProductFeedPair GetAtIndex(int index)
        {
            ProductFeedPair oPair = null;

            lock (_oLock)
            {
                // Throws ArgumentOutOfRangeException for an index outside 0..Count-1. Count is
                // read without the lock, so it can change between Count and this call.
                KeyValuePair<string, string> oPairValue = _lProductFeeds[index];
                oPair = new ProductFeedPair(oPairValue.Key, oPairValue.Value);
            }

            return oPair;
        }

        public void ManualUpdateFeeds()
        {
            // _bFeedsUpdating is tested and set without the lock, so this is a best-effort guard
            // against overlapping manual refreshes, not an atomic one.
            if (AllowUpdate == true && _bFeedsUpdating == false)
            {
                // The flag is set before the worker starts, so a second call made before DoWork
                // runs is ignored. UpdateFeeds clears it again in its finally block.
                _bFeedsUpdating = true;

                ManualUpdateWorker.RunWorkerAsync();
            }
        }

        protected void FeedsTimer_Tick(Object state)
        {
            // A null _oFeedsTimer means OnApplicationShutdown has disposed it. Ticks already
            // queued at that point return here instead of polling.
            if (this._oFeedsTimer == null || this._bFeedsUpdating == true || this.AllowUpdate == false)
            {
                return;
            }

            // The timer's state is the Action given at creation, so a tick always passes
            // InvokeNewFeedCommand as the callback.
            UpdateFeeds(state as Action);
        }

        void UpdateFeeds(Action call)
        {
            _bFeedsUpdating = true;

            try
            {
                lock (_oLock)
                {
                    Facade.CheckForFeeds(_dtMinDate);

                    // The watermark advances even when no feeds are returned, so each poll asks
                    // only for items newer than the previous poll.
                    _dtMinDate = DateTime.Now;

                    List<KeyValuePair<string, string>> lProductFeeds = Facade.GetCachedFeeds();

                    if (lProductFeeds.Count > 0)
                    {
                        // New feeds are appended, never de-duplicated, so any duplicates returned
                        // by GetCachedFeeds pile up until From is set.
                        _lProductFeeds.AddRange(lProductFeeds);

                        // The callback runs only when at least one feed arrived, and it runs while
                        // _oLock is still held.
                        call();
                    }
                }
            }
            catch (Exception ex)
            {
                DALRONOLogger.Log(
                    LogLevel.Info,
                    String.Format(
                        "Exception thrown in CalbeTro.Platform.Installation.SoftwareUpdates.UpdateFeeds: {0}",
                        ex.Message
                    )
                );
            }
            finally
            {
                // Always cleared, even after an exception, so a failed poll does not block later
                // timer or manual refreshes.
                _bFeedsUpdating = false;
            }
        }

        private void InvokeNewFeedCommand()
        {
			// This goes through the UI thread captured at desktop load. If the method runs before
			// that capture, _dispatcher is null and the call throws.
			_dispatcher.Post(delegate
			{
				DesktopUIHelper oHelper = new DesktopUIHelper();
				ISBDService DALRONOService = _oApplication.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
				ISBDUserInterfaceService UIService = (ISBDUserInterfaceService)DALRONOService;
				if (UIService != null)
				{
					ISBDCommand CMDProductFeedFound = oHelper.GetCommand(UIService, PRODUCTFEEDFOUND);
					// The PRODUCTFEEDFOUND command is registered by RegisterMenuOptions. If it is
					// missing, GetCommand's result is used without a null check.
					CMDProductFeedFound.InvokeCommand(null);
				}
			}, null);
        }

		/// <summary>
		/// Gets the UI of Software Update Service.
		/// </summary>
		/// <value>
		/// Software Updates Form (UI Shell).
		/// </value>
		public MainForm Form
		{
			get
			{
				if (_oForm == null)
				{
					_oForm = new MainForm();
					_oForm.Facade = Facade;
					_oForm.StartPosition = FormStartPosition.CenterParent;
					_oForm.UseThemes = false;
				}
				return _oForm;
			}
		}

		//   <summary>
		//   Gets or sets the Software Updates Service Facade instance that provides access to the full/current state of the service.
		//   </summary>
		//   <value>
		//   Software Updates Service Facade Instance.
		//   </summary>
		public ISoftwareUpdateFacade Facade
		{
			get
			{
				if (_oSoftwareUpdateFacade == null)
				{
					_oSoftwareUpdateFacade = SoftwareUpdateFactory.Instance.CreateSoftwareUpdateFacade();
				}

				return _oSoftwareUpdateFacade;
			}

			set
			{
				_oSoftwareUpdateFacade = value;
			}
		}

		//   <summary>
		//   Gets the action.
		//   </summary>
		//   <value>
		//   Get the action.
		//   </value>
        public string Action
        {
            get
            {
                return _strAction;
            }
            set
            {
                _strAction = value;
            }
        }

		//   <summary>
		//   Tests strCurrentVersion against the watermark version stored within the current software product's
		//   installation folder.
		//   </summary>
		//   <param name="strDataPath">
		//   @product installation folder path
		//   </param>
		//   <param name="strCurrentVersion">
		//   @product version
		//   </param>
		//   <returns>
		//   @true if strCurrentVersion passes the test, @false otherwise.
		//   </returns>
		//   <remarks>
		//   A watermark file with the name specified by the WATERMARK_FILENAME constant is expected to be present inside the
		//   software product's installation folder. This file is downloaded as part of the teardrop which will also have the
		//   new software product version to be considered installed once the product files are copied onto the product's
		//   installation folder.
		//   The function looks for both the product's installation folder and the watermark file to retrieve the watermark
		//   version.
		//   If the installation folder is not found, the function returns @true because no version discrepancy can be
		//   determined.
		//   If the watermark file is not found, the function returns @true because no version discrepancy can be determined.
		//   If the content of the watermark file cannot be converted to a System.Version object, the function returns @alse
		//   meaning that strCurrentVersion fails the test. This is because there is no way to tell if strCurrentVers>ion is
		//   greater or smaller than a corrupted watermark.
		//   The function then compares both versions:
		//   If strCurrentVersion is equal to the watermark version, the test passes and returns @true.
		//   If strCurrentVersion is lower than the watermark version, the test fails which indicates that the update has run
		//   right before this call and the newer version has been installed. The function returns @false and the user will be
		//   asked to restart the machine.
		//   If strCurrentVersion is greater than the watermark version, the test passes. However, since an update is clearly
		//   overdue (CASE 50469), the function considers it an opportunity to update the watermark file and rewrite it with the
		//   newer version. Gracefully handles any Exceptions thrown when writing the file (reported as #50458). Returns
		//   @true.
		//   </remarks>
        public bool IsVersionValid(string strDataPath, string strCurrentVersion)
        {
			if (strDataPath == null)
			{
				_strMessage = "strDataPath NULL in CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(string strDataPath, string strCurrentVersion)";
				DALRONOLogger.Log(LogLevel.SoftwareUpdate, _strMessage);
			}
			if (strDataPath == String.Empty)
			{
				_strMessage = "strDataPath Empty in CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(string strDataPath, string strCurrentVersion)";
				DALRONOLogger.Log(LogLevel.SoftwareUpdate, _strMessage);
			}
			if (strCurrentVersion == null)
			{
				_strMessage = "strCurrentVersion NULL in CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(string strDataPath, string strCurrentVersion)";
				DALRONOLogger.Log(LogLevel.SoftwareUpdate, _strMessage);
			}
			if (strCurrentVersion == String.Empty)
			{
				_strMessage = "strCurrentVersion Empty in CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(string strDataPath, string strCurrentVersion)";
				DALRONOLogger.Log(LogLevel.SoftwareUpdate, _strMessage);
			}

            bool valid = false;
            try
            {
                String watermarkfile = Path.Combine(strDataPath, WATERMARK_FILENAME);
                // A null or malformed version string throws here, and the catch below then returns
                // false. The checks above only log; they do not stop execution.
                Version current = new Version(strCurrentVersion);
                Version watermark = new Version(0, 0, 0, 0); //put an invalid version number in since in case the installation folder of the product or watermark file is not found
                if (Directory.Exists(strDataPath))
                {
                    if (File.Exists(watermarkfile))
                    {
                        StreamReader sr = File.OpenText(watermarkfile);
                        String version = sr.ReadLine();
                        sr.Close();
                        // Only the first line is read. Unparsable content throws, the catch below
                        // runs, and the result is false.
                        watermark = new Version(version);
                    }
                }
                if (current == watermark)
                    valid = true;
                else if (current < watermark)
                    valid = false;
                else if (current > watermark)
                {
                    valid = true; //Download and install done once only in CASE #50469. Now if the service is not updated and the user is trying CheckForSoftwareUpdates 
                    //from the system tray, it should pass. Otherwise the uninstall will fail.
                    //Update the watermark file with the new version number
                    StreamWriter sw = File.CreateText(watermarkfile);
                    sw.WriteLine(current);
                    sw.Close();
                }
            }
            catch (Exception ex)	// Gracefully handling exception which gets thrown when DAT file is deleted.
            {
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionInvalid: Exception:" + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
                // Any failure, including null or empty input, yields false.
                valid = false;
            }
            return valid;
        }


		//   <summary>
		//   Gets the attributes.
		//   </summary>
		//   <value>
		//   For the SoftwareUpdateService, this method would typically retrieve a value from the configuration file.
		//   Currently this software update controller is hardcoded not to use the configuration file.
		//   </value>
		public ISBDAttributes Attributes
		{
            get
            {
                // Always null; this service exposes no attributes.
                return null;
            }
        }

		//   <summary>
		//   Returns the service.
		//   </summary>
		//   <param name="Indentifier">
		//   DALRONO CLSID.
		//   </param>
		//   <returns>
		//   ISBDService.
		//   </returns>
        public ISBDService GetService(Guid Indentifier)
        {
            ISBDService service = null;
            // With no site assigned, every lookup returns null.
            if (_oSite != null)
            {
                service = _oSite.GetService(Indentifier);
            }
            return service;
        }

		//   <summary>
		//   Gets the identifier.
		//   </summary>
		//   <value>
		//   DALRONO CLSID.
		//   </value>
        public Guid Identifier
        {
            get
            {
                return DALRONO_CLSID.CalbeTroPlatform_SoftwareUpdate_Service;
            }
        }

		//   <summary>
		//   Gets the name.
		//   </summary>
		//   <value>
		//   Software Update Service.
		//   </value>
        public string Name
        {
            get
            {
                return SERVICE_NAME;
            }
        }

		//   <summary>
		//   Gets or sets the site.
		//   </summary>
		//   <value>
		//   The site.
		//   </value>
        public virtual ISBDServiceSite Site
        {
            get
            {
                return _oSite;
            }
            set
            {
                if (_oSite != value)
                    _oSite = value;
            }
        }

		//   <summary>
		//   Software Update Service Operation Event that is generated whenever the Platform invokes an operation:
		//   </summary>
		//   <param name="Type">
		//   </param>
		//   <param name="Source">
		//   </param>
		//   <param name="Arguments">
		//   </param>
		//   <remarks>
		//   The event source is either a command object or an Application. The specific type of event source depends on
		//   the DALRONOOperationType:
		//   
		// DALRONOOperationType._dalrono_op_InvokeCommand. Event Source is a command object.
		// DALRONOOperationType._dalrono_op_ActivatedApplication. Event source is an Application object.
		//   </remarks>
        public virtual void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
			// Each branch below compares the command name independently, so one command object
			// matches at most one name, and commands with other names are ignored.
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.OnOperationInvoked";
			DALRONOLogger.BeginNestedLog(_strMessage);
            switch (Type)
            {
                case DALRONOOperationType._dalrono_op_InvokeCommand:
                    ISBDCommand oCommand = Source as ISBDCommand;
					if (oCommand != null)
					{
                        if (oCommand.Name == DESKTOPLOADED)
                        {
							_strMessage = "Type == DALRONOOperationType._dalrono_op_InvokeCommand: DESKTOPLOADED";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
                            ISBDApplication oApplication = oCommand.Application;
                            // Only applications that registered attributes trigger checks and the
                            // feeds timer. The application is stored so that later timer work can
                            // use it.
                            if (Facade.Settings.RegisteredApplications.ContainsKey(oApplication.Name))
                            {
								_strMessage = "Call to AutoCheckForUpdates(oApplication)";
								DALRONOLogger.Log(LogLevel.Info, _strMessage);
                                _oApplication = oApplication;
                                AutoCheckForUpdates(oApplication);

                                // The feeds timer callback and InvokeNewFeedCommand marshal
                                // through this dispatcher, so it must be captured on the thread
                                // that handles DesktopLoaded, and it must be captured before the
                                // timer is created.
                                _dispatcher = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
                                // The first feed poll is one full period after desktop load
                                // (900,000 ms = 15 minutes by default), not immediately. The
                                // Action passed as state is what FeedsTimer_Tick calls when new
                                // feeds arrive.
                                _oFeedsTimer = new System.Threading.Timer(FeedsTimer_Tick, (object)new Action(() => { InvokeNewFeedCommand(); }), _iFeedsTick, _iFeedsTick);
                            }
                        }

                        if (oCommand.Name == UPDATESFOUND)
						{
							_strMessage = "Type == DALRONOOperationType._dalrono_op_InvokeCommand: UPDATESFOUND";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
							{
								_strMessage = "Call to UpdatesFound()";
								DALRONOLogger.Log(LogLevel.Info, _strMessage);
								UpdatesFound();
							}
						}

                        if (oCommand.Name == CHECKFORUPDATES)
						{
							_strMessage = "Type == DALRONOOperationType._dalrono_op_InvokeCommand: CHECKFORUPDATES";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
                            ISBDApplication oApplication = oCommand.Application;

							_strMessage = "Call to OverrideFrequencyFilter(oApplication.Name)";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
                            // The manual-override attribute is present only while the modal Check
                            // For Updates form is open. It is added before the form and removed
                            // after the form closes, so the order of these three calls matters.
                            OverrideFrequencyFilter(oApplication.Name);

							_strMessage = "Call to ShowCheckForUpdates(oCommand.Application)";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
                            ShowCheckForUpdates(oCommand.Application);

							_strMessage = "Call to RemoveFrequencyFilterOverride(oApplication.Name)";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
                            RemoveFrequencyFilterOverride(oApplication.Name);
						}
					}

                    break;
                case DALRONOOperationType._dalrono_op_ActivatedApplication:
                    if (Source is ISBDApplication)
                    {
						ISBDApplication oApplication = Source as ISBDApplication;
                        if (Facade.Settings.RegisteredApplications.ContainsKey(oApplication.Name))
                        {
							_strMessage = "Type == DALRONOOperationType._dalrono_op_ActivatedApplication: Register Menu Options for SoftwareUpdateService, Help, CheckForUpdates and UpdateFound commands";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
							_strMessage = "Call to RegisterMenuOptions(oApplication)";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
                            RegisterMenuOptions(oApplication);
                        }
                    }
                    break;
                case DALRONOOperationType._dalrono_op_DeactivatedApplication:
                    if (Source is ISBDApplication)
                    {
						ISBDApplication oApplication = Source as ISBDApplication;
                        // Removal runs only for registered applications, and it clears all of the
                        // menu service's options, not just the ones added here.
                        if (Facade.Settings.RegisteredApplications.ContainsKey(oApplication.Name))
                        {
							_strMessage = "Type == DALRONOOperationType._dalrono_op_ActivatedApplication: Unregister Menu Options used by SoftwareUpdateService";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
							_strMessage = "Call to UnregisterMenuOptions(oApplication)";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
                            UnregisterMenuOptions(oApplication);
                        }
                    }
                    break;
                default:
                    break;
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.OnOperationInvoked";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Removes the help and smart update menu items  displayed in the Desktop File menu.
		//   </summary>
		//   <param name="oApplication">
		//   The application.
		//   </param>
        private void UnregisterMenuOptions(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UnregisterMenuOptions";
			DALRONOLogger.BeginNestedLog(_strMessage);
            ISBDUserInterfaceService UIService = (ISBDUserInterfaceService)oApplication.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            if (UIService != null)
            {
                ISBDMenuService MenuService = (ISBDMenuService)UIService.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_Menu_Service);
                if (MenuService != null)
                {
                    // This clears every option in the menu, including options other services may
                    // have added.
                    MenuService.Options.Clear();
                }
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UnregisterMenuOptions";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Registers the help and smart update menu items to be displayed in the Desktop File menu.
		//   </summary>
		//   <param name="oApplication">
		//   The application.
		//   </param>
		public void RegisterMenuOptions(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.RegisterMenuOptions";
			DALRONOLogger.BeginNestedLog(_strMessage);
			ISBDUserInterfaceService UIService = (ISBDUserInterfaceService)oApplication.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            if (UIService != null)
            {
                DesktopUIHelper oHelper = new DesktopUIHelper();
                SoftwareUpdateServiceSettingsHelper settingsHelper = new SoftwareUpdateServiceSettingsHelper();

                //Commands will be added to each application  that uses SU Service
                ISBDCommand CMDHelp = oHelper.GetCommand(UIService, HELP);
                if (CMDHelp == null)
                {
                    CommandDescriptor cmdHelp = new CommandDescriptor(HELP, Resources.HelpCommandCaption);
                    CMDHelp = oHelper.RegisterCommand(UIService, cmdHelp);
                }

                ISBDCommand CMDChkUpdt = oHelper.GetCommand(UIService, CHECKFORUPDATES);
                if (CMDChkUpdt == null)
                {
                    CommandDescriptor cmdCheckForUpdates = new CommandDescriptor(CHECKFORUPDATES, Resources.CheckForUpdatesCommandCaption);
                    CMDChkUpdt = oHelper.RegisterCommand(UIService, cmdCheckForUpdates);
                }
                // The shield image is re-registered on every activation, even when the command
                // already exists.
                oHelper.RegisterResourceImage(UIService, new string[] { CHECKFORUPDATES }, Resources.Shield);

                ISBDCommand CMDUpdtFound = oHelper.GetCommand(UIService, UPDATESFOUND);
                if (CMDUpdtFound == null)
                {
                    CommandDescriptor cmdUpdatesFound = new CommandDescriptor(UPDATESFOUND, UPDATESFOUND);
                    CMDUpdtFound = oHelper.RegisterCommand(UIService, cmdUpdatesFound);
                }

                ISBDCommand CMDProductFeedFound = oHelper.GetCommand(UIService, PRODUCTFEEDFOUND);
                if (CMDProductFeedFound == null)
                {
                    CommandDescriptor cmdProductFeedFound = new CommandDescriptor(PRODUCTFEEDFOUND, PRODUCTFEEDFOUND);
                    CMDProductFeedFound = oHelper.RegisterCommand(UIService, cmdProductFeedFound);
                }

                //Registering option to Desktop File menu
                ISBDMenuService MenuService = (ISBDMenuService)UIService.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_Menu_Service);
                if (MenuService != null)
                {
                    ISBDOption HelpMenuOption = oHelper.GetMenuOption(UIService, HELP);
                    if (HelpMenuOption == null)
                    {
                        OptionDescriptor optHelp = new OptionDescriptor(HELP);
                        HelpMenuOption = oHelper.RegisterOption(MenuService.Options, CMDHelp, optHelp);
                    }

                    ISBDOption CheckMenuOption = oHelper.GetMenuOption(UIService, CHECKFORUPDATES);
                    if (CheckMenuOption == null)
                    {
                        OptionDescriptor optCheckForUpdates = new OptionDescriptor(CHECKFORUPDATES);
                        // Check For Updates is nested under the Help option, so the Help option
                        // must be resolved or created first.
                        CheckMenuOption = oHelper.RegisterOption(HelpMenuOption.Children, CMDChkUpdt, optCheckForUpdates);
                    }
                }  
			}
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.RegisterMenuOptions";
			DALRONOLogger.EndNestedLog(_strMessage);
		}

		//   <summary>
		//   
		//   </summary>
		//   <param name="Startup">
		//   </param>
        public virtual void Startup()
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.StartUp";
			DALRONOLogger.BeginNestedLog(_strMessage);
           

			try
			{
                string sTemp = AutoUpdateTempDirectory;

                // The temporary copy is deleted only when the update UI process is not running,
                // because that process runs from this folder.
                if (ProcessHelper.IsProcessRunning(SAGE_SOFTWARE_UPDATE_APPLICATION_PROCESS) == false && Directory.Exists(sTemp) == true)
                {
                    Directory.Delete(sTemp, true);

                }
            }
			catch (Exception ex)
			{
                DALRONOLogger.Log(
                    LogLevel.Info,
                    String.Format(
                        "Exception thrown in CalbeTro.Platform.Installation.SoftwareUpdates.OnOperationInvoked: {0}",
                        ex.Message
                    )
                );
            }

			try
			{
				SoftwareUpdateServiceSettingsHelper oHelper = new SoftwareUpdateServiceSettingsHelper();
				Facade.Settings.Repository = oHelper.GetRepository();
				// Writes the repository and settings back before notifications are added. A
				// failure here also skips AddNotify.
				oHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);

                // Registers for operation notifications, which drive OnOperationInvoked. This
                // depends on Site being set before Startup.
                AddNotify();
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Exception:");
				Trace.WriteLine(ex.Message);
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.StartUp: Exception: " + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
			}

			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.StartUp";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		public void AddNotify()
		{
			_strMessage = "Add Notifications for SoftwareUpdateService";
			CalbeTro.Platform.DotNet.DALRONOLogger.Log(LogLevel.Info, _strMessage);
			ISBDUserInterfaceService UIService = (ISBDUserInterfaceService)Site.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
			ISBDSupportsOperationNotify UINotify = UIService as ISBDSupportsOperationNotify;
			if (UINotify != null)
			{
				UINotify.Add(this);
			}
		}

		public void RemoveNotify()
		{
			_strMessage = "Remove Notifications for SoftwareUpdateService";
			CalbeTro.Platform.DotNet.DALRONOLogger.Log(LogLevel.Info, _strMessage);
			ISBDUserInterfaceService UIService = (ISBDUserInterfaceService)Site.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
			ISBDSupportsOperationNotify UINotify = UIService as ISBDSupportsOperationNotify;
			if (UINotify != null)
			{
				UINotify.Remove(this);
			}
        }

        //   <summary>
        //   Shutdown the Software Updates Service.
        //   </summary>
        public virtual void Shutdown()
        {
            // Shutdown work runs while notifications are still registered. After RemoveNotify, no
            // further operation events reach this service.
            OnApplicationShutdown();

			RemoveNotify();

        }

		private delegate string CheckForUpdatesHandler(ISoftwareUpdateFacade oFacade);

		//   <summary>
		//   Registers the attributes of the application for the purpose of checking for software updates.
		//   </summary>
		//   <param name="oApplication">
		//   The product that will be core checking for software updates.
		//   </param>
		//   <param name="Attributes">
		//   Set of software updates and frequency settings that make up the attributes.
		//   </param>
        public virtual void RegisterAttributes(ISBDApplication oApplication, ISBDAttributes2 oAttributes)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.RegisterAttributes";
			DALRONOLogger.BeginNestedLog(_strMessage);

            SoftwareUpdateServiceSettingsHelper oHelper = new SoftwareUpdateServiceSettingsHelper();
            Facade.Settings.RegisterApplication(oApplication.Name, oAttributes);

            Facade.SetUpdateFrequencyOverride(oApplication.Name);

            oHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);

			this.StartAutoCheckTimer(oApplication.Name);

			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.RegisterAttributes";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Shows the Confirmation Form.
		//   </summary>
		//   <param name="oApplication">
		//   Desktop application.
		//   </param>
        public void ShowConfirmationForm(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowConfirmationForm";
			DALRONOLogger.BeginNestedLog(_strMessage);

            using (ConfirmationForm oForm = new ConfirmationForm())
            {
                oForm.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = oForm.ShowDialog();

				// Anything other than OK opens the common settings so the user can change the
				// defaults. The confirmation is still marked as done afterwards.
				if (result != DialogResult.OK)
				{
					ShowSettingsForm(oApplication);
				}

                SoftwareUpdateServiceSettingsHelper oHelper = new SoftwareUpdateServiceSettingsHelper();
                // The confirmation is shown once: the flag is persisted as false whatever the user
                // chose.
                Facade.Settings.DisplayConfirmation = false;
                oHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowConfirmationForm";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Shows the Check For Updates Form.
		//   </summary>
		//   <param name="oApplication">
		//   Desktop application.
		//   </param>
        public void ShowCheckForUpdates(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowCheckForUpdates";
			DALRONOLogger.BeginNestedLog(_strMessage);

			if (oApplication == null)
			{
				_strMessage = "oApplication NULL in ShowCheckForUpdates(ISBDApplication oApplication)";
				DALRONOLogger.Log(LogLevel.SoftwareUpdate, _strMessage);
			}

            using (MainForm oForm = new UI.MainForm())
            {
                // A null application is only logged. The calls on it, here and in CloseDesktop,
                // then still run with null.
                oForm.HelpFilePath = HelpFileHelper.GetHelpFilePath(oApplication);
                oForm.Facade = Facade;
                oForm.Site = Site;
                oForm.StartPosition = FormStartPosition.CenterParent;
                oForm.UseThemes = false;

				_strMessage = "Show Main Form";
				DALRONOLogger.Log(LogLevel.Info, _strMessage);
                oForm.ShowDialog();
                // The chosen action is kept for OnApplicationShutdown, which picks install or
                // install-after-shutdown from it.
                Action = oForm.Action;

                if (oForm.Action == "installnow")
				{
					_strMessage = "Call to CloseDesktop due to MainForm.ACTION_INSTALL_NOW";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
                    // Closing the desktop through FileExit leads to shutdown, where the stored
                    // action starts the installer.
                    CloseDesktop(oApplication);
				}
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowCheckForUpdates";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Shows the Review Software Update Form when the updates have been downloaded but not yet installed.
		//   </summary>
        public void DoReviewSoftwareUpdates()
        {
            Facade.ReviewSoftwareUpdates();
        }

		//   <summary>
		//   Displays an error that has occurred in the Software Update Service.
		//   </summary>
		//   <param name="oError">
		//   Software Update Service Error.
		//   </param>
		private void ShowServiceError(SoftwareUpdateError oError)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceError";
			DALRONOLogger.BeginNestedLog(_strMessage);

            // The error dialog runs on its own STA thread so it does not block the caller. Windows
            // Forms dialogs need an STA apartment.
            Thread oThread = new Thread(new ParameterizedThreadStart(MainForm.ShowError));
            oThread.TrySetApartmentState(ApartmentState.STA);
            oThread.Start(oError);
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceError";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Displays a screen to show software updates that are available for download.
		//   </summary>
		//   <param name="oApplication">
		//   The application.
		//   </param>
		private void ShowServiceFoundUpdatesToDownload(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceFoundUpdatesToDownload";
			DALRONOLogger.BeginNestedLog(_strMessage);

            using (MainForm oForm = new MainForm())
            {
                oForm.HelpFilePath = HelpFileHelper.GetHelpFilePath(oApplication);
                oForm.Facade = Facade;
                oForm.Site = Site;
                oForm.StartPosition = FormStartPosition.CenterParent;
                oForm.Command = "download";
                oForm.UseThemes = false;
                oForm.ShowDialog();
                _strAction = oForm.Action;

                if (oForm.Action == "installnow")
				{
					_strMessage = "Call to CloseDesktop due to MainForm.ACTION_INSTALL_NOW";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
                    CloseDesktop(oApplication);
				}
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceFoundUpdatesToDownload";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Shows the Setting Form.
		//   </summary>
		//   <param name="oApplication">
		//   Desktop application.
		//   </param>
        public void ShowSettingsForm(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowSettingsForm";
			DALRONOLogger.BeginNestedLog(_strMessage);

            DesktopUIHelper oHelper = new DesktopUIHelper();
            ISBDUserInterfaceService UIService = (ISBDUserInterfaceService)oApplication.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            // The "CommonOptions" command must be registered elsewhere. If it is missing, nothing
            // is shown.
            ISBDCommand oSettingsCommand = oHelper.GetCommand(UIService, "CommonOptions");
            if (oSettingsCommand != null)
            {
                oSettingsCommand.InvokeCommand(null);
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowSettingsForm";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Closes the desktop.
		//   </summary>
		//   <param name="oApplication">
		//   Desktop application.
		//   </param>
        public void CloseDesktop(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.CloseDesktop";
			DALRONOLogger.BeginNestedLog(_strMessage);

			if (oApplication == null)
			{
				_strMessage = "oApplication NULL in CloseDesktop(ISBDApplication oApplication)";
				DALRONOLogger.Log(LogLevel.SoftwareUpdate, _strMessage);
			}

            DesktopUIHelper oHelper = new DesktopUIHelper();
            ISBDUserInterfaceService UIService = (ISBDUserInterfaceService)oApplication.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            ISBDCommand oFileExitCommand = oHelper.GetCommand(UIService, "FileExit");
            if (oFileExitCommand != null)
            {
                try
                {
					_strMessage = "Call to oFileExitCommand.InvokeCommand(null)";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
                    oFileExitCommand.InvokeCommand(null);
                }
                catch (Exception ex)
                {
					_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.CloseDesktop: Exception: " + ex.Message;
					DotNet.ExceptionLogger.LogError(_strMessage);
					DALRONOLogger.Log(LogLevel.Error, _strMessage);
                    // If FileExit throws, the shutdown steps run directly so that pending updates
                    // are still validated and installed.
                    OnApplicationShutdown();
                }
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.CloseDesktop";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Calls to web service on an hourly basis to check for software updates for a product. Telemetry Frequency for Offline Tampering
		//   is built into this method as well meaning that Tampering Exceptions will be logged if they exist. We do not want to block
		//   the Desktop UI thread to check for software updates so this method is executing within a separate worker thread.
		//   </summary>
		//   <param name="sender">
		//   Timer object.
		//   </param>
		//   <param name="e">
		//   Nothing in particular in the event arguments.
		//   </param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Reaching exactly five recorded errors stops the hourly timer and shows a single
            // error dialog. The count is never reset in this class, so once the timer is disabled
            // it stays disabled.
            if (_iErrorCount == 5)
            {
                if (Timer.Enabled)
				{
                    Timer.Stop();
                    Timer.Enabled = false;
                    if (_oSoftwareUpdateException != null)
                    {
                        SoftwareUpdateError oError = new SoftwareUpdateError();
                        oError.ErrorCode = _oSoftwareUpdateException.ErrorCode;
                        oError.ErrorDescription = _oSoftwareUpdateException.ErrorDescription;
                        ShowServiceError(oError);
                    }
                    else
                    {
                        SoftwareUpdateError oError = new SoftwareUpdateError();
                        oError.ErrorCode = (UInt32)SoftwareUpdateErrorMessage.UNKNOWN_ERROR;
                        if (_oException != null)
                            oError.ErrorDescription = _oException.Message;
                        ShowServiceError(oError);
                    }

                    // The stored exceptions are cleared after the dialog is shown, but
                    // _iErrorCount stays at five, so later ticks take this branch again.
                    _oSoftwareUpdateException = null;
                    _oException = null;
                }
            }
            else
            {
                try
                {
                    // The timer is stopped while the check runs, so ticks do not overlap. On
                    // success it is not restarted here.
                    Timer.Stop();

                    //CASE - 47705 Done to avoid marking the Timer thread after retrieving the TLD file from the product server as background / low priority.
                    bool job_BackgroundPriority = GetJobPriority();

                    //OK, let's make sure to download all updates
                    Facade.CheckForSoftwareUpdates(job_BackgroundPriority, CheckForUpdatesType.SoftwareUpdates);	// #47286 - Workstation initiated update checks.
                    if (Facade.CanTransferSoftwareUpdates())
                    {
                        if (Facade.Settings.AutoDownload)
                        {
                            // Handlers are added on each pass and removed by the handlers
                            // themselves after one event. Repeated passes before an event fires
                            // add duplicate subscriptions.
                            Facade.SoftwareUpdatesTransferred +=
                                new SoftwareUpdateDownloadedHandler(
                                    SoftwareUpdatesTransferred
                                );

                            Facade.SoftwareUpdatesTransferError +=
                                new SoftwareUpdateTransferErrorHandler(
                                    SoftwareUpdatesTransferError
                                );

                            foreach (ISoftwareUpdateTicket oTicket in Facade.SoftwareUpdateTickets.Values)
                            {
                                // Every known ticket is queued for download, not only new ones.
                                Facade.SoftwareUpdatesToDownload.Add(oTicket.ID);
                            }
                            Facade.StartTransferringSoftwareUpdates();
                        }
                        else
                        {
                            ShowServiceFoundUpdatesToDownload(_oApplication);
                        }
                    }
                }
                catch (SoftwareUpdateException ex)
                {
					_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.Timer_Tick: Exception:" + ex.Message;
					DotNet.ExceptionLogger.LogError(_strMessage);
					DALRONOLogger.Log(LogLevel.Error, _strMessage);
                    _oSoftwareUpdateException = ex;
                    _oException = null;
                    _iErrorCount++;
                    // Math.Pow(1, n) is always 1, so after every failure the retry interval stays
                    // at exactly one hour (3,600,000 ms) whatever the error count.
                    Timer.Interval = (1000 * 60 * 60 * Convert.ToInt32(Math.Pow(1d, Convert.ToDouble(_iErrorCount))));
                    Timer.Start();
                }
                catch (Exception ex)
                {
					_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.Timer_Tick: Exception: " + ex.Message;
					DotNet.ExceptionLogger.LogError(_strMessage);
					DALRONOLogger.Log(LogLevel.Error, _strMessage);
                    _oException = ex;
                    _oSoftwareUpdateException = null;
                    _iErrorCount++;
                    // The interval works out to one hour for every error count, because one raised
                    // to any power is one.
                    Timer.Interval = (1000 * 60 * 60 * Convert.ToInt32(Math.Pow(1d, Convert.ToDouble(_iErrorCount))));
                    Timer.Start();
                }
            }
        }

		//   <summary>
		//   Job priority for scheduling a worker thread for downloading software updates.
		//   </summary>
		//   <returns>
		//   True indicates login screen download of updates.
		//   False indicates the user responded with install later or Never for automatic update checks.
		//   </returns>
		private bool GetJobPriority()
        {
            bool usepriority = false;

            // Background priority is used only when downloads are not automatic.
            if (!Facade.Settings.AutoDownload)
            {
                usepriority = true;
            }
            return usepriority;
        }

		//   <summary>
		//   Automatic checking for software updates by sequence of steps including:
		//   1> Confirmation Form Step
		//   2> Download or Install Step
		//   3> Check Ticket Service for software update and download updates if found Step
		//   </summary>
		//   <param name="oApplication">
		//   Desktop application.
		//   </param>
        internal void AutoCheckForUpdates(ISBDApplication oApplication)
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.AutoCheckForUpdates";
			DALRONOLogger.BeginNestedLog(_strMessage);

            // Full auto-update mode skips the confirmation form, persists all three auto flags as
            // true, and marks the confirmation as done.
            if (Facade.Settings.DisplayConfirmation)
            {
                if (!_enableFullAutoUpdates)
                {
					_strMessage = "Call to ShowConfirmationForm(oApplication)";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
                    ShowConfirmationForm(oApplication);
                }
                else
                {
					_strMessage = "Enabling Full Auto Updates";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
                    SetFullAutoUpdates();
                    SoftwareUpdateServiceSettingsHelper oHelper = new SoftwareUpdateServiceSettingsHelper();
                    Facade.Settings.DisplayConfirmation = false;
                    oHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);
                }
            }

			_strMessage = "Call to Facade.ReviewSoftwareUpdates()";
			DALRONOLogger.Log(LogLevel.Info, _strMessage);
            bool reviewUpdatesFlag = Facade.ReviewSoftwareUpdates();
			// An already downloaded update triggers the update worker regardless of AutoCheck and
			// schedule. With AutoCheck off, only the combined info check runs, and only when it is
			// due.
			if (reviewUpdatesFlag || Facade.Settings.AutoCheck)
			{
				//Review can only be done if update was already downloaded earlier
				if (reviewUpdatesFlag || CanCheckNow(CheckForUpdatesType.SoftwareUpdates))
				{
					this.StartCheckForUpdatesWorker(oApplication);
				}
			}
			else if (CanCheckNow(CheckForUpdatesType.SoftwareAndProductInfoUpdates))
			{
				this.StartCheckForUpdatesWorker(oApplication, CheckForUpdatesType.SoftwareAndProductInfoUpdates);
			}

			// The feed ping runs separately from the update checks, gated by the facade's own
			// per-application schedule.
			if ( Facade.CanPingNow(oApplication.Name) == true)
			{
				this.StartCheckForUpdatesWorker(oApplication, CheckForUpdatesType.ProductFeeds);
			}

			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.AutoCheckForUpdates";
			DALRONOLogger.EndNestedLog(_strMessage);
			// Set last, so the minute auto-check timer can start checks only after this startup
			// sequence has finished.
			_startupChecksComplete = true;
		}

		//   <summary>
		//   Starts the check for updates and download worker.
		//   </summary>
		//   <param name="oApplication">
		//   Desktop application.
		//   </param>
        internal void StartCheckForUpdatesWorker(
            ISBDApplication oApplication,
			CheckForUpdatesType type = CheckForUpdatesType.SoftwareUpdates
        )
        {
            try
            {
                _oApplication = oApplication;

                BackgroundWorker oBackgroundTicketServiceWorker = new BackgroundWorker();
                oBackgroundTicketServiceWorker.WorkerReportsProgress = false;
                oBackgroundTicketServiceWorker.WorkerSupportsCancellation = false;

                // Only software-update checks hook the completion handler that raises
                // UPDATESFOUND. Ping and info checks run with no completion handler.
                if (type == CheckForUpdatesType.SoftwareUpdates)
                {
                    DesktopUIHelper oHelper = new DesktopUIHelper();
                    ISBDService dalronoService = oApplication.GetService(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
                    ISBDUserInterfaceService dalronoUIService = (ISBDUserInterfaceService)dalronoService;
                    if (dalronoUIService != null)
                    {
                        // Resolved on the calling thread and used in RunWorkerCompleted. If the UI
                        // service is missing, it keeps its previous value, possibly null.
                        _oUpdatesFoundCommand = oHelper.GetCommand(dalronoUIService, UPDATESFOUND);
                    }

                    oBackgroundTicketServiceWorker.DoWork +=
                        new DoWorkEventHandler(TicketServiceWorker_DoWork);
                    oBackgroundTicketServiceWorker.RunWorkerCompleted +=
                        new RunWorkerCompletedEventHandler(TicketServiceWorker_RunWorkerCompleted);
                    oBackgroundTicketServiceWorker.RunWorkerAsync(oApplication);
                }
				else
				{
					oBackgroundTicketServiceWorker.DoWork +=
						new DoWorkEventHandler(TicketServiceWorker_DoPingWork);
					// The check type is passed as the worker argument and unboxed in DoPingWork.
					oBackgroundTicketServiceWorker.RunWorkerAsync(type);
				}
            }
            catch (SoftwareUpdateException ex)
            {
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.AutoCheckForUpdates: Exception: " + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
                _oSoftwareUpdateException = ex;
				if (type == CheckForUpdatesType.SoftwareUpdates)
				{
					_iErrorCount++;
					// Timer.Start on the property also creates the hourly timer on first use.
					Timer.Start();
				}
            }
            catch (Exception ex)
            {
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.AutoCheckForUpdates: Exception: " + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
                _oException = ex;
				if (type == CheckForUpdatesType.SoftwareUpdates)
				{
					_iErrorCount++;
					Timer.Start();
				}
            }
        }

		//   <summary>
		//   Checks for software updates in the DoWork method of a background worker.
		//   </summary>
		//   <param name="sender">
		//   Background software update process.
		//   </param>
		//   <param name="oEventArgs">
		//   Event arguments indicating start up of background thread.
		//   </param>
        private void TicketServiceWorker_DoWork(
            object sender,
            DoWorkEventArgs oEventArgs
        )
        {
            //CASE - 47705 Done to avoid marking the Timer thread after retrieving the TLD file from the product server as background / low priority.
            bool job_BackgroundPriority = GetJobPriority();

            //DoWork event handler for BackGroundWorker. Invokes the CheckForSoftwareUpdates method from the facade which 
            //interacts with the Ticket service

			// #47286 - Workstation initiated update checks.
            Facade.CheckForSoftwareUpdates(job_BackgroundPriority, CheckForUpdatesType.SoftwareUpdates);

            // The argument is passed through to the completed handler, but that handler does not
            // read it.
            oEventArgs.Result = oEventArgs.Argument;
        }

		//   <summary>
		//   Release background software update process when work item has been completed.
		//   </summary>
		//   <param name="sender">
		//   Background software update process.
		//   </param>
		//   <param name="oEventArgs">
		//   Event arguments indicating completion of the background thread.
		//   </param>
        private void TicketServiceWorker_RunWorkerCompleted(
            object sender,
            RunWorkerCompletedEventArgs oEventArgs
        )
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.TicketServiceWorker_RunWorkerCompleted";
			DALRONOLogger.BeginNestedLog(_strMessage);
			try
			{
                // Raising UPDATESFOUND routes back through OnOperationInvoked into UpdatesFound,
                // which decides between downloading and showing the form. A check that failed in
                // DoWork is handled as the catches below handle an error, and raises nothing.
                if (oEventArgs.Error != null)
                    throw oEventArgs.Error;
                if (_oUpdatesFoundCommand != null)
				{
					_strMessage = "Call to _oUpdatesFoundCommand.InvokeCommand(null)";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
                    _oUpdatesFoundCommand.InvokeCommand(null);
				}
			}
			catch (SoftwareUpdateException ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.TicketServceWorker_RunWorkerCompleted: Exception: " + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
                _oSoftwareUpdateException = ex;
                _iErrorCount++;
                Timer.Start();
			}
			catch (Exception ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.TicketServceWorker_RunWorkerCompleted: Exception: " + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
                _oException = ex;
                _iErrorCount++;
                Timer.Start();
			}
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.TicketServiceWorker_RunWorkerCompleted";
			DALRONOLogger.EndNestedLog(_strMessage);
		}

		private void TicketServiceWorker_DoPingWork(
			object sender,
			DoWorkEventArgs oEventArgs
		)
		{
			//CASE - 47705 Done to avoid marking the Timer thread after retrieving the TLD file from the product server as background / low priority.
			bool job_BackgroundPriority = GetJobPriority();

			Facade.CheckForSoftwareUpdates(job_BackgroundPriority, (CheckForUpdatesType)oEventArgs.Argument);

			oEventArgs.Result = oEventArgs.Argument;
		}

		//   <summary>
		//   Updates found when all outstanding software update checks have completed.
		//   </summary>
		//   <param name="oApplication">
		//   The application.
		//   </param>
        private void UpdatesFound()
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UpdatesFound";
			DALRONOLogger.BeginNestedLog(_strMessage);

            try
            {
                if (Facade.CanTransferSoftwareUpdates())
                {
                    if (Facade.Settings.AutoDownload)
                    {
                        Facade.SoftwareUpdatesTransferred +=
                            new SoftwareUpdateDownloadedHandler(
                                SoftwareUpdatesTransferred
                            );

                        Facade.SoftwareUpdatesTransferError +=
                            new SoftwareUpdateTransferErrorHandler(
                                SoftwareUpdatesTransferError
                            );

                        foreach (ISoftwareUpdateTicket ticket in Facade.SoftwareUpdateTickets.Values)
                        {
                            Facade.SoftwareUpdatesToDownload.Add(ticket.ID);
                        }
						_strMessage = "Call to Facade.StartTransferringSoftwareUpdates()";
						DALRONOLogger.Log(LogLevel.Info, _strMessage);
				        Facade.StartTransferringSoftwareUpdates();
                    }
                    else
                    {
						_strMessage = "Call to ShowServiceFoundUpdatesToDownload(_oApplication)";
						DALRONOLogger.Log(LogLevel.Info, _strMessage);
                        ShowServiceFoundUpdatesToDownload(_oApplication);
                    }
                }
            }
            catch (SoftwareUpdateException ex)
            {
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UpdatesFound: Exception:" + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
                _oSoftwareUpdateException = ex;
                _iErrorCount++;
                Timer.Start();
            }
			catch (Exception ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UpdatesFound: Exception: " + ex.Message;
				DotNet.ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(LogLevel.Error, _strMessage);
                _oException = ex;
                _iErrorCount++;
                Timer.Start();
			}
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UpdatesFound";
			DALRONOLogger.EndNestedLog(_strMessage);
		}

		//   <summary>
		//   Handles software update transfer error by logging any exceptions that are thrown.
		//   </summary>
		//   <param name="oSender">
		//   The o sender.
		//   </param>
		//   <param name="oArgs">
		//   The o args.
		//   </param>
        private void SoftwareUpdatesTransferError(
            object oSender,
            SoftwareUpdateTransferErrorEventArgs oArgs
        )
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferError";
			DALRONOLogger.BeginNestedLog(_strMessage);
            // The handler unsubscribes itself, so each subscription reacts to one error.
            Facade.SoftwareUpdatesTransferError -= new SoftwareUpdateTransferErrorHandler(SoftwareUpdatesTransferError);
            switch (oArgs.ErrorCode)
            {
                case (UInt32)TransferError.TICKET_NOT_FOUND:
                // Both the enum value and the raw HRESULT map to the same outcome. Each pair is
                // one case label.
                case 0x80190194:
                    {
                        SoftwareUpdateException error = new SoftwareUpdateException();
                        error.ErrorCode = (UInt32)SoftwareUpdateErrorMessage.TICKET_NOT_FOUND;
                        error.ErrorDescription = oArgs.ErrorDescription;
                        _oSoftwareUpdateException = error;
                        _iErrorCount++;
                        Timer.Start();
                    }
                    break;
                case (UInt32)TransferError.TICKET_UNREACHABLE:
                case 0x80200010:
                    {
                        SoftwareUpdateException error = new SoftwareUpdateException();
                        error.ErrorCode = (UInt32)SoftwareUpdateErrorMessage.TICKET_SERVICE_UNREACHABLE;
                        error.ErrorDescription = oArgs.ErrorDescription;
                        _oSoftwareUpdateException = error;
                        _iErrorCount++;
                        Timer.Start();
                    }
                    break;
                case SoftwareUpdateError.PRIVATE_TLD_NOT_SIGNED_ERROR:
                case 0x80070070:
                    {
                        // A missing signature stops hourly retries entirely and shows the error
                        // right away, instead of counting toward five.
                        Timer.Stop();
                        SoftwareUpdateError error = new SoftwareUpdateError();
                        error.ErrorCode = (UInt32)SoftwareUpdateErrorMessage.WINTRUST_E_NOSIGNATURE;
                        error.ErrorDescription = oArgs.ErrorDescription;
                        ShowServiceError(error);
                    }
                    break;
                default:
                    {
                        SoftwareUpdateException error = new SoftwareUpdateException();
                        error.ErrorCode = (UInt32)SoftwareUpdateErrorMessage.UNKNOWN_ERROR;
                        error.ErrorDescription = oArgs.ErrorDescription;
                        _oSoftwareUpdateException = error;
                        _iErrorCount++;
                        Timer.Start();
                    }
                    break;
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferError";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   When software updates are transferred validate them to be installed later.
		//   </summary>
		//   <param name="oSender">
		//   The o sender.
		//   </param>
		//   <param name="oArgs">
		//   The o args.
		//   </param>
        private void SoftwareUpdatesTransferred(
            object oSender,
            SoftwareUpdateDownloadedEventArgs oArgs
        )
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferred";
			DALRONOLogger.BeginNestedLog(_strMessage);

            Facade.SoftwareUpdatesTransferred -= new SoftwareUpdateDownloadedHandler(SoftwareUpdatesTransferred);
            // Validation after download happens only in automatic mode. Otherwise it waits for
            // shutdown or review.
            if (Facade.Settings.AutoDownload)
            {
                ISoftwareUpdateTicket oTicket;
                Facade.ValidateSoftwareUpdates(out oTicket);
            }
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferred";
			DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Releases the service lock and causes the software updates to be installed if updates are
		//   available for.
		//   </summary>
        internal void OnApplicationShutdown()
        {
			_strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.OnApplicationShutdown";
			DALRONOLogger.BeginNestedLog(_strMessage);

            // The timers are disposed and nulled first, so their callbacks stop during shutdown.
            // The feeds tick checks for a null timer.
            if (null != _oFeedsTimer)
            {
                _oFeedsTimer.Dispose();
                _oFeedsTimer = null;
            }

			if (_oAutoCheckTimer != null)
			{
				_oAutoCheckTimer.Dispose();
                _oAutoCheckTimer = null;
			}

            ISoftwareUpdateTicket ticket;
            // Validation comes before the install check, so updates downloaded this session can
            // count as installable.
            if (Facade.CanValidateSoftwareUpdates())
            {
                Facade.ValidateSoftwareUpdates(out ticket);
            }

			if (Facade.CanInstallSoftwareUpdates())
			{
				// An explicit choice from the form overrides the AutoInstall setting.
				if (Action == "installnow")
				{
					_strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_INSTALL); MainForm.ACTION_INSTALL_NOW";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
					LaunchMainFormOutsideDesktop("install");
				}
				else if (Action == "installlater")
				{
					_strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN); MainForm.ACTION_INSTALL_LATER";
					DALRONOLogger.Log(LogLevel.Info, _strMessage);
					LaunchMainFormOutsideDesktop("showinstallaftershutdown");
				}
				else
				{
					if (Facade.CanInstallSoftwareUpdates())
					{
						if (Facade.Settings.AutoInstall)
						{
						    // The install list is rebuilt from every ticket before the facade is
						    // handed off to the out-of-process installer.
						    Facade.SoftwareUpdatesToInstall.Clear();
							foreach (ISoftwareUpdateTicket oTicket in Facade.SoftwareUpdateTickets.Values)
							{
								SoftwareUpdateTicket oSoftwareUpdateTicket = (SoftwareUpdateTicket)oTicket;
								Facade.SoftwareUpdatesToInstall.Add(oSoftwareUpdateTicket.ID);
							}

							SoftwareUpdateFacadeHelper oFacadeHelper = new SoftwareUpdateFacadeHelper();
							oFacadeHelper.SetSoftwareUpdateFacade(Facade);

							_strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_INSTALL)";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
							LaunchMainFormOutsideDesktop("install");
						}
						else
						{
							_strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN)";
							DALRONOLogger.Log(LogLevel.Info, _strMessage);
							LaunchMainFormOutsideDesktop("showinstallaftershutdown");
						}
					}
						//Should autoinstall - download flags will remain true and hence when the user logsin to 
						//the same application next time, MainForm will be displayed with autoinstall flag = true. 
						//MainForm will take care of Downloading/Installing/Reviewing the updates
						//Condition required to avoid background installation after every logout if
						//there are downloaded but not installed software updates available and 
						//AutoInstall setting is OFF 
				}
			}

			// Registrations are cleared and persisted, so each session must register its
			// applications again.
			Facade.Settings.RegisteredApplications.Clear();
            SoftwareUpdateServiceSettingsHelper oHelper = new SoftwareUpdateServiceSettingsHelper();
            oHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);

            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.OnApplicationShutdown";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

		//   <summary>
		//   Automatic check for updates can be overridden to happen once per minute based upon a settings
		//   override.
		//   </summary>
		//   <param name="oApplicationUpdateCheckInformationAttributes">
		//   @oApplicationUpdateCheckInformationAttributes
		//   </param>
		//   <returns>
		//   Returns the amount of time by which an automatic update check will be checked against the last successfull software update check time
		//   </returns>
        private double GetAutomaticCheckFrequencyOverrideOffset(Attributes oApplicationUpdateCheckInformationAttributes)
        {
            double iResult = 0;
            // The override unit defaults to hours (60 minutes). A setting of "minute" makes it 1.
            // For example, an override of 2 gives 120 minutes, or 2 in minute mode.
            double iFrequency = (double) FrequencyFilterOverrideUnit.Hour;

            if (oApplicationUpdateCheckInformationAttributes.ContainsKey("AutomatedCheckFrequencyOverride"))
            {
                string sSSDPinvoke = Facade.Settings.OverrideCheckUpdateFreq;

                if (sSSDPinvoke != null && !string.IsNullOrEmpty(sSSDPinvoke) && sSSDPinvoke == "minute")
                {
                    iFrequency = (double) FrequencyFilterOverrideUnit.Minute;
                }

                double iOffset = 0;

                // An unparsable override leaves the result at 0, which means the normal frequency
                // applies.
                if (double.TryParse(oApplicationUpdateCheckInformationAttributes["AutomatedCheckFrequencyOverride"], out iOffset))
                {
                    iResult = iOffset * iFrequency;
                }
            }

            return iResult;
        }

		//   <summary>
		//   Determine if the service should check for software updates for a product at this time.
		//   </summary>
		//   <param name="strProductID">
		//   The product identifier.
		//   </param>
		//   <returns></returns>
		//   <remarks>
		//   At each timer event, it will:
		//   *) NOT Check if the product is not fully initialized (i.e., registered attributes)
		//   *) NOT Check if oFacade.Settings.AutoCheck == false
		//   *) Checks the last software update check time for the product
		//   </remarks>
        private bool CanCheckNow(string strProductID, CheckForUpdatesType type)
        {
            bool bCanCheckUpdates = false;

            DateTime dtCanCheckUpdates = DateTime.MinValue;

			string AUTO_UPDATE_KEY = "LastSoftwareUpdateCheck";

			if (type == CheckForUpdatesType.SoftwareAndProductInfoUpdates)
			{
				AUTO_UPDATE_KEY = "LastSoftwareUpdateCheckInfo";
			}
            DateTime dtLastSoftwareUpdateCheck = DateTime.MinValue;
			if (Facade.Settings.ApplicationUpdateCheckInformation.ContainsKey(strProductID))
			{
				Attributes oApplicationUpdateCheckInformationAttributes = Facade.Settings.ApplicationUpdateCheckInformation[strProductID];
				string strLastSoftwareUpdateCheck;
				if (oApplicationUpdateCheckInformationAttributes.ContainsKey(AUTO_UPDATE_KEY))
				{
					strLastSoftwareUpdateCheck = oApplicationUpdateCheckInformationAttributes[AUTO_UPDATE_KEY];
					// A missing key leaves DateTime.MinValue, so the check is due at once. Text
					// that cannot be parsed as a date throws.
					dtLastSoftwareUpdateCheck = Convert.ToDateTime(strLastSoftwareUpdateCheck);
				}

				double dAutomaticCheckFrequencyOverrideOffset = GetAutomaticCheckFrequencyOverrideOffset(oApplicationUpdateCheckInformationAttributes);

				// The minute or hour override applies only to software-update checks, never to
				// info checks.
				if (dAutomaticCheckFrequencyOverrideOffset > 0 && type == CheckForUpdatesType.SoftwareUpdates)
				{
					dtCanCheckUpdates = dtLastSoftwareUpdateCheck.AddMinutes(dAutomaticCheckFrequencyOverrideOffset);
				}
				else
				{
					// A missing frequency defaults to weekly. "onstartup" and unknown values leave
					// MinValue, which is always in the past, so the check is always due.
					string strAutomatedCheckFrequency = "weekly";
					if (oApplicationUpdateCheckInformationAttributes.ContainsKey("AutomatedCheckFrequency"))
					{
						strAutomatedCheckFrequency = oApplicationUpdateCheckInformationAttributes["AutomatedCheckFrequency"];
					}
					switch (strAutomatedCheckFrequency)
					{
							case "onstartup":
							//Nothing more to do
							break;
							case "daily":
							dtCanCheckUpdates = dtLastSoftwareUpdateCheck.AddDays(1);
							break;
							case "weekly":
							dtCanCheckUpdates = dtLastSoftwareUpdateCheck.AddDays(7);
							break;
							case "monthly":
							dtCanCheckUpdates = dtLastSoftwareUpdateCheck.AddMonths(1);
							break;
							default:
							//Nothing more to do
							break;
					}
				}
			}

            // Products with no check information also fall through to MinValue and are considered
            // due.
            if (dtCanCheckUpdates < DateTime.Now)
			{
				bCanCheckUpdates = true;
			}

			return bCanCheckUpdates;
        }

        private bool CanCheckNow(CheckForUpdatesType type)
        {
            bool result = false;

            // The check is due as soon as any one registered product is due. With none registered,
            // the result is false.
            foreach (string strProductID in Facade.Settings.RegisteredApplications.Keys)
            {
                result = CanCheckNow(strProductID, type);
                if (result == true)
                {
                    break;
                }
            }

            return result;
        }

        protected void CopyFiles(string searchPatten, DirectoryInfo sourceDir, string destination)
        {
            FileInfo[] inFiles = sourceDir.GetFiles(searchPatten);
            string destFile;

            foreach (FileInfo fInfo in inFiles)
            {
                destFile = Path.Combine(destination, fInfo.Name);
                // Existing files are overwritten, so the temporary copy is refreshed on each
                // launch.
                fInfo.CopyTo(destFile, true);
            }
        }

		//   <summary>
		//   Launches the Software Updates Install as a Process outside the Desktop when it is being cycled.
		//   </summary>

		private void LaunchMainFormOutsideDesktop(
			string strMode
		)
        {
            string appLocalFile = SAGE_SOFTWARE_UPDATE_APPLICATION + ".local";
            string strMainApplication = Application.StartupPath;
            string inResourcesDir = Path.Combine(strMainApplication, "Resources");

            string tempDir = AutoUpdateTempDirectory;
            string tempResourcesDir = Path.Combine(tempDir, "Resources");
            string strMainFormApplication = Path.Combine(tempDir, SAGE_SOFTWARE_UPDATE_APPLICATION);

            // If the installer UI is already running, nothing is copied or started, because its
            // files are in use.
            if (ProcessHelper.IsProcessRunning(SAGE_SOFTWARE_UPDATE_APPLICATION_PROCESS) == false)
            {
                // copy any files to temp
                DirectoryInfo inDir = new DirectoryInfo(strMainApplication);

                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }

                // The installer and its dependencies are copied out of the program folder, so it
                // can run after the desktop exits and while program files are being replaced.
                CopyFiles(SAGE_SOFTWARE_UPDATE_APPLICATION, inDir, tempDir);
                CopyFiles("*.dll", inDir, tempDir);
                CopyFiles("*.chm", inDir, tempDir);
                CopyFiles("*.xml", inDir, tempDir);

                // make self aware
                File.Create(Path.Combine(tempDir, appLocalFile));

                if (!Directory.Exists(tempResourcesDir))
                {
                    Directory.CreateDirectory(tempResourcesDir);
                }

                DirectoryInfo inResourcesDirInfo = new DirectoryInfo(inResourcesDir);
                CopyFiles("*.*", inResourcesDirInfo, tempResourcesDir);

                Process p = new Process();
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.WorkingDirectory = tempDir;
                p.StartInfo.FileName = strMainFormApplication;
                p.StartInfo.Arguments = strMode;	// mode = install or showinstallaftershutdown

                foreach (ISoftwareUpdateTicket oTicket in Facade.SoftwareUpdateTickets.Values)
                {
                    CalbeTro.Platform.Common.Attribute helpAttribute = oTicket.Attributes.Find
                    (
                        delegate(CalbeTro.Platform.Common.Attribute attribute)
                        {
                            return attribute.Key == HelpFileHelper.ATTRIB_HELP_FILE_NAME;
                        }
                    );

                    if (helpAttribute != null)
                    {
                        string helpFilePath = HelpFileHelper.GetHelpFilePath(oTicket.Attributes) ?? string.Empty;
                        // Only the first ticket that carries a help-file attribute adds a /help:
                        // argument. Embedded quotes are removed so the argument stays one quoted
                        // token.
                        p.StartInfo.Arguments += String.Format(
                            " {0}\"{1}\"", "/help:", helpFilePath.Replace("\"", string.Empty));
                        break;
                    }
                }

                _strMessage = "Launching " + strMainFormApplication + " " + p.StartInfo.Arguments;
                DALRONOLogger.Log(LogLevel.Info, _strMessage);
                p.Start();
            }
        }

        private void OverrideFrequencyFilter(string strApplicationName)
        {
            if (Facade.Settings.RegisteredApplications.ContainsKey(strApplicationName))
            {
                Attributes oApplicationRegisteredAttributes = Facade.Settings.RegisteredApplications[strApplicationName];

                if (oApplicationRegisteredAttributes != null)
                {
                    // Attributes.Add is used without a prior check, so an override left over from
                    // an earlier call may cause a duplicate-key failure, depending on the
                    // Attributes type.
                    oApplicationRegisteredAttributes.Add(FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE, FREQUENCY_FILTER_OVERRIDE_MANUAL);
                    // Writing the value back stores the changed attributes for the facade to see
                    // during the manual check.
                    Facade.Settings.RegisteredApplications[strApplicationName] = oApplicationRegisteredAttributes;
                }
            }
        }

        private void RemoveFrequencyFilterOverride(string strApplicationName)
        {
            if (Facade.Settings.RegisteredApplications.ContainsKey(strApplicationName))
            {
                Attributes oApplicationRegisteredAttributes = Facade.Settings.RegisteredApplications[strApplicationName];

                if (oApplicationRegisteredAttributes != null && oApplicationRegisteredAttributes.ContainsKey(FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE))
                {
                    oApplicationRegisteredAttributes.Remove(FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE);
                    Facade.Settings.RegisteredApplications[strApplicationName] = oApplicationRegisteredAttributes;
                }
            }
        }

        /// <summary>
        /// Manual utility to enable full auto-updates.
        /// </summary>
        public void EnableFullAutoUpdates() //Manual utility to enable full auto-updates
        {
            // This is a static flag, so it affects every instance in the process, and it is only
            // read when the confirmation is due.
            _enableFullAutoUpdates = true;
        }

        /// <summary>
        /// If enabled, set the auto check, auto download and auto install settings to true.
        /// </summary>
        public void SetFullAutoUpdates()
        {
            var oSharedData = new Persistence.SharedDataHelper();
            oSharedData.SetValue("AUTOCHECK", true);
            oSharedData.SetValue("AUTODOWNLOAD", true);
            oSharedData.SetValue("AUTOINSTALL", true);

            // Nothing persists until Serialise is called, so the three values are saved together.
            oSharedData.Serialise();
        }

	}
}
