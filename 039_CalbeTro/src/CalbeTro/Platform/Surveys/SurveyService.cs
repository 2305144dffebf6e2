/*
 * Runs a COM-visible survey service inside a host platform. A host application registers itself
 * and its survey types, then desktop-loaded and application-exited notifications decide whether
 * its normal survey is due, check with the remote survey web service that it is alive, and prompt
 * the user. An accepted survey is either shown in a MainForm registered with the window manager
 * or, if silent, sent in the background. Survey state lives in Settings.Current and is saved after
 * each change, web calls run on BackgroundWorker threads serialized by one static mutex, and
 * survey windows are tracked per user name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using CalbeTroPlatform;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Surveys.UI;
using CalbeTro.Platform.Surveys.SurveyProxy;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.SystemInformation;
using MelvoMex;
using Application = CalbeTro.Platform.Surveys.SurveyProxy.Application;
using AsyncOperation = System.ComponentModel.AsyncOperation;
using Resources = CalbeTro.Platform.Surveys.Properties.Resources;
using SoapException = System.Web.Services.Protocols.SoapException;
using System.Windows.Forms;

namespace CalbeTro.Platform.Surveys
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DALRONO.14.Platform.Surveys.SurveyService")]
    [Guid("1718ECA5-A9E1-4927-8A9E-ED9420535B3A")]
    [ComDefaultInterface(typeof(ISurveyService))]
    [ComSourceInterfaces(typeof(ISurveyServiceEvents))]
    public partial class SurveyService : ISurveyService, ISBDService, ISBDComponent, ISBDServiceProvider, ISBDOperationNotify
    {
        /// <summary>
        /// Signature of the two COM-facing events; bg_SendData passes a success message or, on
        /// failure, the exception's full text.
        /// </summary>
        public delegate void ComEvent(string p);

        #region Private Fields

        private const string c_Name = "Survey Service";
        private const string c_HaveYourSay = "HaveYourSay";
        /// <summary>
        /// Name of the menu option under whose children OptBackOption adds and removes the opt-back
        /// entry.
        /// </summary>
        private const string c_Help = "Help";
        /// <summary>
        /// Command name of the opt-back entry; OnOperationInvoked matches it to re-enable every
        /// survey.
        /// </summary>
        private const string c_OptBack = "OptBack";
        /// <summary>
        /// Attribute keys written onto the host application's attribute bag by RegisterApplication
        /// and RegisterSurvey, and read back in the exit notification to tell whether the exiting
        /// application is the one owning _currentSurvey.
        /// </summary>
        private const string c_Survey_Application_Attribute = "__DALRONO_Surveys_Application";
        private const string c_Survey_Variant_Attribute = "__DALRONO_Surveys_Variant";
        private const string c_Survey_Version_Attribute = "__DALRONO_Surveys_Version";
        private const string c_Survey_Type_Attribute = "__DALRONO_Surveys_Type";
        /// <summary>
        /// Fallback source of the user name, read only when the application object does not
        /// implement ISBDApplicationUserContext.
        /// </summary>
        private const string c_Survey_User_Name_Attribute = "__DALRONO_User_Name";

        /// <summary>
        /// Set by RegisterApplication; they identify which stored survey belongs to this
        /// application.
        /// </summary>
        private string _applicationName = String.Empty;
        private string _variant = String.Empty;
        private string _appVersion = String.Empty;
        /// <summary>
        /// Sent with every web-service call, alongside _locale.
        /// </summary>
        private string _serialNumber = String.Empty;
        /// <summary>
        /// May stay empty; GetApplicationLocale then reports the current thread culture instead.
        /// </summary>
        private string _locale = String.Empty;
        /// <summary>
        /// Current user; also the key into lWindows. While empty, the application-exited
        /// notification does nothing.
        /// </summary>
        private string _userName = String.Empty;
        /// <summary>
        /// Host site, assigned through Site; GetService and the UI lookups need it set before use.
        /// </summary>
        private ISBDServiceSite _oSite;

        private Form FormMessagePump;
        /// <summary>
        /// Backing delegates for the four events; bg_SendData raises them only for silent surveys.
        /// </summary>
        private ComEvent _surveySent;
        private ComEvent _surveyFailed;
        private EventHandler _onSurveySent;
        private EventHandler _onSurveyFailed;

        /// <summary>
        /// Set by the desktop-loaded command and cleared when an application exits; ChangeUser only
        /// checks for a due survey while it is true.
        /// </summary>
        private bool isDesktopLoaded;
        /// <summary>
        /// UI-thread synchronization context captured at construction; reinstalled before each
        /// Alive worker starts so its completion handler, which shows a modal prompt, runs on the
        /// UI thread.
        /// </summary>
        private WindowsFormsSynchronizationContext wp;
        private ISBDApplication _application;
        /// <summary>
        /// Guards one-time registration; RegisterSurvey, GetSurvey and RegisterApplication all
        /// consult it.
        /// </summary>
        private bool _applicationRegistered;
        private System.Globalization.CultureInfo _cultureInfo;
        /// <summary>
        /// Distinct survey types passed to RegisterSurvey; ChangeUser replays them so the new
        /// user's settings receive the same surveys.
        /// </summary>
        private ArrayList _registeredSurveyTypes;
        private ISBDWindow oWindowWrapper;
        /// <summary>
        /// Cached on first use by GetUIService and GetWindowManagerService.
        /// </summary>
        private ISBDUserInterfaceService oUIService;
        private ISBDWindowManagerService oWMService;
        /// <summary>
        /// Survey windows per user name. RegisterApplication and ChangeUser create a user's list,
        /// ShowSurvey appends, oForm_FormClosed removes, and SwitchWindows hides or shows a whole
        /// list.
        /// </summary>
        private Dictionary<string, List<ISBDWindow>> lWindows = new Dictionary<string, List<ISBDWindow>>();

        #endregion

        /// <summary>
        /// Both event pairs use the same lock-free pattern so concurrent subscribers from different
        /// threads cannot lose each other's handlers.
        /// </summary>
        public event ComEvent _SurveySent
        {
            add
            {
                // Reads the current delegate, builds the combined one, and publishes it only if
                // the field still holds what was read; if another thread changed it meanwhile,
                // CompareExchange returns that newer value and the loop retries with it.
                ComEvent initialHandler = this._surveySent;
                ComEvent comparand;

                do
                {
                    comparand = initialHandler;
                    ComEvent value2 = (ComEvent)Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<ComEvent>(ref this._surveySent, value2, comparand);
                }

                while (initialHandler != comparand);
            }

            // Removal mirrors add: Delegate.Remove on a snapshot, committed only when the field is
            // unchanged, retried otherwise.
            remove
            {
                ComEvent initialHandler = this._surveySent;
                ComEvent comparand;

                do
                {
                    comparand = initialHandler;
                    ComEvent value2 = (ComEvent)Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<ComEvent>(ref this._surveySent, value2, comparand);
                }
                
                while (initialHandler != comparand);
            }
        }
        /// <summary>
        /// Same compare-and-swap subscription as _SurveySent, over the failure delegate.
        /// </summary>
        public event ComEvent _SurveyFailed
        {
            add
            {
                ComEvent initialHandler = this._surveyFailed;
                ComEvent comparand;

                do
                {
                    comparand = initialHandler;
                    ComEvent value2 = (ComEvent)Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<ComEvent>(ref this._surveyFailed, value2, comparand);
                }
                while (initialHandler != comparand);
            }

            remove
            {
                ComEvent initialHandler = this._surveyFailed;
                ComEvent comparand;

                do
                {
                    comparand = initialHandler;
                    ComEvent value2 = (ComEvent)Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<ComEvent>(ref this._surveyFailed, value2, comparand);
                }
                while (initialHandler != comparand);
            }
        }
        /// <summary>
        /// .NET-style success event; bg_SendData raises it with this service as sender and null
        /// event args.
        /// </summary>
        public event EventHandler SurveySent
        {
            add
            {
                EventHandler initialHandler = this._onSurveySent;
                EventHandler comparand;

                do
                {
                    comparand = initialHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler>(ref this._onSurveySent, value2, comparand);
                }

                while (initialHandler != comparand);
            }

            remove
            {
                EventHandler initialHandler = this._onSurveySent;
                EventHandler comparand;
                
                do
                {
                    comparand = initialHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler>(ref this._onSurveySent, value2, comparand);
                }

                while (initialHandler != comparand);
            }
        }
        /// <summary>
        /// .NET-style failure event, also raised with null event args, for both web and SOAP
        /// failures of a silent survey.
        /// </summary>
        public event EventHandler SurveyFailed
        {
            add
            {
                EventHandler initialHandler = this._onSurveyFailed;
                EventHandler comparand;

                do
                {
                    comparand = initialHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler>(ref this._onSurveyFailed, value2, comparand);
                }

                while (initialHandler != comparand);
            }

            remove
            {
                EventHandler initialHandler = this._onSurveyFailed;
                EventHandler comparand;

                do
                {
                    comparand = initialHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler>(ref this._onSurveyFailed, value2, comparand);
                }
                while (initialHandler != comparand);
            }
        }
        /// <summary>
        /// Creates a Form before reading the synchronization context: constructing a Windows Forms
        /// control installs a WindowsFormsSynchronizationContext on the current thread, so the cast
        /// on the next line finds one.
        /// </summary>
        public SurveyService()
        {
            FormMessagePump = new Form();
            // A direct cast, so it throws InvalidCastException if the thread's context is of any
            // other type.
            wp = (WindowsFormsSynchronizationContext)AsyncOperationManager.SynchronizationContext;
        }

        #region ISBDService Members

        /// <summary>
        /// This service exposes no attributes of its own.
        /// </summary>
        public ISBDAttributes Attributes
        {
            get { return null; }
        }

        /// <summary>
        /// Forwards every lookup to the host site; calling it before Site is assigned dereferences
        /// null.
        /// </summary>
        public ISBDService GetService(Guid Identifier)
        {
            return _oSite.GetService(Identifier);
        }

        public Guid Identifier
        {
            get { return DALRONO_CLSID.CalbeTroPlatform_Survey_Service; }
        }

        public string Name
        {
            get { return c_Name; }
        }
        #endregion
        #region ISBDComponent Members

        public ISBDServiceSite Site
        {
            get { return _oSite; }
            // Assigns only when the value differs; no other work happens on a change of site.
            set
            {
                if (_oSite != value)
                {
                    _oSite = value;
                }
            }
        }
        #endregion
        #region ISBDServiceProvider Members

        /// <summary>
        /// Host start-up hook: subscribes to operation notifications, then writes the per-user
        /// registry values in TrustedSites.Add. Shutdown undoes both.
        /// </summary>
        public void Startup()
        {
            RegisterForNotifications();
            DesktopUIHelper p = new DesktopUIHelper();
            SurveyService.TrustedSites.Add();
        }

        /// <summary>
        /// Reverse of Startup; TrustedSites.Remove deletes whole domain keys, not only the
        /// subdomain that Add created.
        /// </summary>
        public void Shutdown()
        {
            UnregisterForNotifications();
            SurveyService.TrustedSites.Remove();
        }

        #endregion

        #region ISBDOperationNotify Members

        /// <summary>
        /// Makes register and unregister idempotent; repeated Startup or Shutdown calls do nothing
        /// once the state matches.
        /// </summary>
        private bool _registeredForNotifications = false;

        /// <summary>
        /// Subscribes only if the UI service implements ISBDSupportsOperationNotify; if it does
        /// not, the flag stays false and a later call tries again.
        /// </summary>
        private void RegisterForNotifications()
        {
            if (!_registeredForNotifications)
            {
                ISBDUserInterfaceService oUIService = GetUIService();
                ISBDSupportsOperationNotify oSupports = oUIService as ISBDSupportsOperationNotify;
                if (oSupports != null)
                {
                    oSupports.Add(this);
                    _registeredForNotifications = true;
                }
            }
        }

        private void UnregisterForNotifications()
        {
            if (_registeredForNotifications)
            {
                ISBDUserInterfaceService oUIService = GetUIService();
                ISBDSupportsOperationNotify oSupports = oUIService as ISBDSupportsOperationNotify;
                if (oSupports != null)
                {
                    oSupports.Remove(this);
                    _registeredForNotifications = false;
                }
            }
        }

        /// <summary>
        /// Armed on application exit when the exiting application owns the current normal survey
        /// and no survey window has been shown; consumed by the next desktop-loaded command and
        /// cleared after prompting.
        /// </summary>
        private bool displayPrompt = false;

        /// <summary>
        /// Central notification handler: the opt-back command re-enables surveys, the
        /// desktop-loaded command may start the alive check, and an application exit decides
        /// whether the next desktop load should prompt. Rejections are ignored.
        /// </summary>
        public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
            if (Type == DALRONOOperationType.DALRONO_OPERATION_INVOKED)
            {
                ISBDCommand oCommand = Source as ISBDCommand;
                if (oCommand != null)
                {
                    // Opt-back re-enables every stored survey, not only this application's, saves,
                    // and refreshes the menu, which removes the opt-back entry now that the survey
                    // is enabled.
                    if (oCommand.Name == c_OptBack)
                    {
                        foreach (Survey survey in Settings.Current.Surveys)
                        {
                            survey.Enabled = true;
                        }
                        Settings.Current.Save();
                        OptBackOption();
                        return;
                    }
                    // Desktop-loaded: records it, and if an exit armed displayPrompt, runs the
                    // alive check for a due normal survey.
                    if (oCommand.Name == "__DALRONO_DesktopLoaded")
                    {
                        isDesktopLoaded = true;
                        if (displayPrompt)
                        {
                            if (_currentSurvey != null)
                            {
                                // Looks the survey up again in Settings.Current by application,
                                // variant and version, so the stored state (enabled, due) is used
                                // rather than the cached object.
                                ISurvey survey = Settings.Current.Surveys.GetSurvey(_currentSurvey.Application, _currentSurvey.Variant,
                                                          _currentSurvey.AppVersion, SurveyType.Normal);
                                OptBackOption();
                                if (survey != null)
                                {
                                    // Only a due survey reaches the server; bg_Alive asks whether
                                    // it is alive and bg_Alive_Completed then prompts.
                                    if (survey.IsDue)
                                    {
                                        SurveyProxy.SurveyService service = WebService.Instance;
                                        BackgroundWorker bw = new BackgroundWorker();
                                        bw.DoWork += new DoWorkEventHandler(bg_Alive);
                                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_Alive_Completed);
                                        // Reinstalls the UI context just before RunWorkerAsync
                                        // because BackgroundWorker captures
                                        // AsyncOperationManager.SynchronizationContext at that
                                        // moment to marshal RunWorkerCompleted.
                                        AsyncOperationManager.SynchronizationContext = wp;
                                        bw.RunWorkerAsync();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (Type == DALRONOOperationType.DALRONO_OPERATION_EXITED)
            {
                // Only exits whose source is an application are handled; any other source leaves
                // state untouched.
                if (Source is ISBDApplication)
                {
                    isDesktopLoaded = false;
                    if (_userName != String.Empty)
                    {
                        // Re-applies the user name to Settings before reading surveys, so lookups
                        // use that user's stored data.
                        Settings.SetUserName(_userName);
                        ISBDApplication oApplication = Source as ISBDApplication;
                        OptBackOption();

                        ISBDAttributes appAttributes = oApplication.Attributes;
                        // Reads back the keys RegisterApplication wrote. The type key exists only
                        // after RegisterSurvey(Normal), so without it the type stays Normal.
                        string appName = (string)appAttributes[CalbeTro.Platform.Surveys.SurveyService.c_Survey_Application_Attribute];
                        string appVariant = (string)appAttributes[CalbeTro.Platform.Surveys.SurveyService.c_Survey_Variant_Attribute];
                        string appVersion = (string)appAttributes[CalbeTro.Platform.Surveys.SurveyService.c_Survey_Version_Attribute];
                        SurveyType type = SurveyType.Normal;
                        if (appAttributes[CalbeTro.Platform.Surveys.SurveyService.c_Survey_Type_Attribute] != null)
                        {
                            // The stored value is unboxed as int and turned back into a
                            // SurveyType, e.g. a stored 0 gives the enum member with value 0.
                            type =
                                (SurveyType)
                                Enum.ToObject(typeof (SurveyType),
                                              (int) appAttributes[CalbeTro.Platform.Surveys.SurveyService.c_Survey_Type_Attribute]);
                        }
                        // Disarms first, so a non-matching or repeat exit never leaves a stale
                        // prompt armed.
                        displayPrompt = false;
                        // Arms only while no survey window has been shown by this instance and a
                        // normal survey is current, and only if the exiting application matches it
                        // on name, variant and version.
                        if (!surveyDisplayed & _currentSurvey != null)
                        {
                            if (_currentSurvey.Application == appName && _currentSurvey.Variant == appVariant &&
                                _currentSurvey.AppVersion == appVersion && _currentSurvey.Type == SurveyType.Normal)
                            {
                                displayPrompt = true;
                            }
                        }
                    }
                }
            }
            else if (Type == DALRONOOperationType.DALRONO_OPERATION_REJECTED)
            {
            }
        }

        /// <summary>
        /// Worker body of the alive check. It passes the attempt number TimesCompleted + 1, e.g. 3
        /// after two completed surveys, plus locale and serial number.
        /// </summary>
        private void bg_Alive(object sender, DoWorkEventArgs e)
        {
            SurveyProxy.SurveyService service = WebService.Instance;

            // Reads _currentSurvey on the worker thread; the callers start this worker only after
            // checking it is non-null.
            ISurvey survey = Settings.Current.Surveys.GetSurvey(_currentSurvey.Application, _currentSurvey.Variant,
                                                      _currentSurvey.AppVersion, SurveyType.Normal);
            try
            {
                // Serializes this call with every other web-service call in the class; the finally
                // block releases it.
                mutex.WaitOne();
                service.Alive(GetAppObject(survey), survey.TimesCompleted + 1, this._locale, this._serialNumber);
                // Result is set once Alive returns, whatever it returns; bg_Alive_Completed then
                // treats the survey as ready to prompt.
                e.Result = survey;
            }
            catch (WebException)
            {
            }
            catch (Exception ex)
            {
                // A WebException leaves Result null, so completion does nothing; a SoapException
                // marks the run cancelled; any other exception is absorbed with Result still null.
                if (ex is SoapException)
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Runs on the UI thread thanks to wp. It refreshes the survey parameters with a blocking
        /// server call, prompts if still due, and disarms displayPrompt so the next desktop load
        /// does not prompt again.
        /// </summary>
        private void bg_Alive_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error == null)
                {
                    if (e.Result != null)
                    {
                        ISurvey survey = e.Result as Survey;
                        UpdateParameters(survey, false);
                        PromptIfDue(survey);
                        displayPrompt = false;
                    }
                }
            }
        }
        #endregion

        #region ISurveyService Members
        /// <summary>
        /// Registers an application for the survey system and causes any application specific survey
        /// information to be retrieved from the survey database and added to the log files if new.
        /// </summary>
        /// <param name="application">The DALRONO_Application Coclass that represents the application.</param>
        /// <param name="applicationname">The name of the application.</param>
        /// <param name="variant">The variant of the application, blank indicates a non-variant version.</param>
        /// <param name="appVersion">The application version.</param>
        /// <param name="serialNumber">The ADD serial number for the application.</param>
        /// <param name="locale">The locale.</param>
        /// <exception cref="COMException">Application already registered.</exception>
        public void RegisterApplication(ISBDApplication application, string applicationname, string variant, string appVersion, string serialNumber,
                                        string locale)
        {
            // Registration happens once per instance; a second call fails with a COMException.
            if (_applicationRegistered)
            {
                throw new COMException("Application already registered.");
            }
            // User name comes first from ISBDApplicationUserContext, then from the user-name
            // attribute, otherwise empty.
            ISBDApplicationUserContext oUserContext = application as ISBDApplicationUserContext;
            if (oUserContext != null)
            {
                _userName = oUserContext.UserName;
            }
            else if (application.Attributes[c_Survey_User_Name_Attribute] != null)
            {
                _userName = application.Attributes[c_Survey_User_Name_Attribute].ToString();
            }
            else
                _userName = String.Empty;
            Settings.SetUserName(_userName);
            // Dictionary.Add throws if the key exists, but the registration guard means this runs
            // once, on an empty map.
            this.lWindows.Add(_userName, new List<ISBDWindow>());
            _application = application;
            _applicationName = applicationname;
            _variant = variant;
            _appVersion = appVersion;
            _serialNumber = serialNumber;
            _locale = locale;

            // Writes application, variant and version into the application's own attribute bag so
            // the exit notification can match the exiting application to the current survey.
            ISBDAttributes appAttributes = application.Attributes;
            object name = applicationname;
            object var = variant;
            object version = appVersion;
            appAttributes.Add(c_Survey_Application_Attribute, ref name);
            appAttributes.Add(c_Survey_Variant_Attribute, ref var);
            appAttributes.Add(c_Survey_Version_Attribute, ref version);
            _applicationRegistered = true;
            // Starts an empty list of survey types; RegisterSurvey fills it.
            _registeredSurveyTypes = new ArrayList();
            try
            {
                // An unknown or invalid locale name throws ArgumentException (null throws
                // ArgumentNullException, a subclass), so both fall back to en-GB; the finally
                // applies whichever culture resulted to the resource strings.
                _cultureInfo = new System.Globalization.CultureInfo(locale);
            }
            catch (ArgumentException)
            {
                _cultureInfo = new System.Globalization.CultureInfo("en-GB");
            }
            finally
            {
                Resources.Culture = _cultureInfo;
            }
        }

        /// <summary>
        /// The normal survey of the registered application; set by RegisterSurvey(Normal), cleared
        /// by UnregisterSurvey. Most paths check it for null first.
        /// </summary>
        private Survey _currentSurvey;

        /// <summary>
        /// Registers a survey for the given application. If the survey is to be managed by this service then the survey type should be 0. 
        /// The manages survey will ensure that the survey is instigated corresponding to the settings on the survey server.
        /// Other surveys will be conditional upon survey service commands.
        /// </summary>
        /// <param name="type">The type of survey to register.</param>
        /// <returns>A <see cref="ISurvey"/> representing the survey.</returns>
        /// <exception cref="COMException">If there is no registered application.</exception>
        public ISurvey RegisterSurvey(SurveyType type)
        {
            // Needs RegisterApplication first, since the lookup key and the attribute bag come
            // from it.
            if (!CheckIsApplicationRegistered()) throw new COMException("Application needs to be registered first");
            // Kept distinct so ChangeUser replays each type once.
            if (!_registeredSurveyTypes.Contains(type)) _registeredSurveyTypes.Add(type);
            Survey survey = Settings.Current.Surveys.GetSurvey(_applicationName, _variant, _appVersion, type) as Survey;

            // New survey: stored and saved at once with defaults, then its prompt parameters are
            // fetched from the server on a worker, which saves again if the call succeeds.
            if (survey == null) // ssurvey is not registered yet. Get the params from server.
            {
                survey = new Survey(_applicationName, _variant, _appVersion, type);
                Settings.Current.Surveys.Register(survey);
                Settings.Current.Save();
                UpdateParameters(survey, true);
            }
            else// survey is already registred. Take the settings from config file.
            {
                // Existing survey keeps its stored settings; registering and saving again only
                // makes sure it is listed in the current settings.
                Settings.Current.Surveys.Register(survey);
                Settings.Current.Save();
            }

            // Only a normal survey becomes current and marks the application's attributes with its
            // type, which the exit handler uses to match.
            if (type == SurveyType.Normal) //Ignore the reminder/reject for a normal survey type.
            {
                _currentSurvey = survey;

                object normalType = type;
                ISBDAttributes appAttributes = _application.Attributes;
                appAttributes.Add(c_Survey_Type_Attribute, ref normalType);
            }
            return survey;
        }

        /// <summary>
        /// Returns the stored survey for this application and the given type, or null if none is
        /// stored.
        /// </summary>
        public ISurvey GetSurvey(SurveyType type)
        {
            if (!CheckIsApplicationRegistered()) throw new COMException("Application needs to be registered first");
            return Settings.Current.Surveys.GetSurvey(_applicationName, _variant, _appVersion, type);
        }

        #region Private Files

        /// <summary>
        /// Hides the old user's windows and shows the new user's. The lists themselves are kept, so
        /// a user's windows return when that user becomes current again.
        /// </summary>
        private void SwitchWindows(string oldUser, string newUser)
        {
            ISBDWindowManagerService oWMService = GetWindowManagerService();
            if (lWindows.ContainsKey(oldUser))
            {
                List<ISBDWindow> values = lWindows[oldUser];
                // Walks backwards, removing each window from the window manager and hiding its
                // form; the list entries stay in place.
                for (int i = values.Count - 1; i >= 0; i--)
                {
                    ISBDWindow window = values[i];
                    object index = window;
                    oWMService.Windows.Remove(ref index);
                    // Control.FromHandle maps the native handle back to the MainForm that
                    // ShowSurvey created.
                    MainForm entry = Control.FromHandle((IntPtr)window.hWnd) as MainForm;
                    entry.Hide();
                }
            }
            if (lWindows.ContainsKey(newUser))
            {
                List<ISBDWindow> values = lWindows[newUser];
                // Re-adds each of the new user's windows to the window manager as Win32 windows
                // and shows them.
                foreach (ISBDWindow window in values)
                {
                    object o = null;
                    oWMService.Windows.Add(window, DALRONOWindowType.DALRONO_WT_WIN32, ref o);
                    MainForm entry = Control.FromHandle(window.hWnd) as MainForm;
                    entry.Show();
                }
            }
        }
        #endregion

        /// <summary>
        /// This method must be called when new context is passed to the application.
        /// It is necessary to be called when the administration tools change the user during startup.
        /// </summary>
        /// <param name="attributes">Additional data for the normal survey, or null.</param>
        public void ChangeUser(ISBDAttributes2 attributes)
        {
            // Resolves the user the same way RegisterApplication does; with neither source
            // available the name is empty.
            string newUserName = String.Empty;
            ISBDApplicationUserContext oUserContext = _application as ISBDApplicationUserContext;
            if (oUserContext != null)
            {
                newUserName = oUserContext.UserName;
            }
            else if (_application.Attributes[c_Survey_User_Name_Attribute] != null)
            {
                newUserName = _application.Attributes[
                    c_Survey_User_Name_Attribute].ToString();
            }
            // Does nothing when the user is unchanged, e.g. a repeated call with the same context.
            if (newUserName != _userName)
            {
                // Switches windows before _userName is overwritten because SwitchWindows needs the
                // old name to find the windows to hide.
                SwitchWindows(_userName, newUserName);
                _userName = newUserName;
                Settings.SetUserName(_userName);
                // Keyed by Settings.Current.UserName after SetUserName, so the new user always has
                // a list for ShowSurvey to append to.
                if (!lWindows.ContainsKey(Settings.Current.UserName))
                {
                    lWindows.Add(Settings.Current.UserName, new List<ISBDWindow>());
                }
                // Re-registers each type under the new user's settings; each type is already in
                // _registeredSurveyTypes, so RegisterSurvey adds nothing to the list being
                // iterated.
                foreach (SurveyType type in _registeredSurveyTypes)
                {
                    RegisterSurvey(type);
                }
                // Optional extra data is attached to the new user's normal survey, and only if
                // that survey exists.
                if (attributes != null)
                {
                    Survey cSurvey = GetSurvey(SurveyType.Normal) as Survey;
                    if (cSurvey != null)
                    {
                        cSurvey.SetAdditionalData(attributes);
                    }
                }
                // Refreshes the opt-back menu entry for the new user's enabled state.
                OptBackOption();
                // Mirrors the desktop-loaded path: only after the desktop has loaded does a due
                // normal survey trigger the alive check and prompt.
                if (isDesktopLoaded)
                {
                    if (_currentSurvey != null)
                    {
                        ISurvey survey = Settings.Current.Surveys.GetSurvey(_currentSurvey.Application, _currentSurvey.Variant,
                                                                  _currentSurvey.AppVersion, SurveyType.Normal);
                        if (survey != null)
                        {
                            if (survey.IsDue)
                            {
                                SurveyProxy.SurveyService service = WebService.Instance;
                                BackgroundWorker bw = new BackgroundWorker();
                                bw.DoWork += new DoWorkEventHandler(bg_Alive);
                                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                                    bg_Alive_Completed);
                                AsyncOperationManager.SynchronizationContext = wp;
                                bw.RunWorkerAsync();
                            }
                        }
                    }
                }
            }
        }

        private bool CheckIsApplicationRegistered()
        {
            return _applicationRegistered;
        }

        /// <summary>
        /// Called internally to prompt the user if the survey is due, and if so
        /// will either actually run the survey, or prepare to show the survey at a later date.
        /// </summary>
        /// <param name="survey">The survey.</param>
        public void PromptIfDue(ISurvey survey)
        {
            // A null survey or one not due is skipped without prompting or saving.
            if (survey != null)
            {
                if (survey.IsDue)
                {
                    PromptForm.PromptResultEnum result = PromptForSurvey(survey);

                    switch (result)
                    {
                        // Defer stamps the run date before calling Defer, so the deferral counts
                        // from now.
                        case PromptForm.PromptResultEnum.Defer:
                            Survey s = survey as Survey;
                            s.LastRunDate = DateTime.Now;
                            s.Defer();
                            break;
                        // Declining disables every stored survey, not only this one, and adds the
                        // opt-back entry so the user can re-enable them.
                        case PromptForm.PromptResultEnum.No:
                            foreach (Survey su in Settings.Current.Surveys)
                            {
                                su.Enabled = false;
                            }
                            OptBackOption();
                        break;
                        // Accepting launches the survey and marks one as displayed, which stops
                        // later exits from arming displayPrompt.
                        case PromptForm.PromptResultEnum.Yes:
                            LaunchSurvey(survey);
                            surveyDisplayed = true;
                            break;
                    }
                    // Saves once after any of the three outcomes.
                    Settings.Current.Save();
                }
            }
        }

        /// <summary>
        /// if the Application is redundant, then call this to stop the survey being launched(prompted)
        /// </summary>
        /// <param name="survey">The survey.</param>
        public void UnregisterSurvey(ISurvey survey)
        {
            // Removes the survey from storage and forgets it as current if it matches, so later
            // notifications no longer prompt for it.
            Settings.Current.Surveys.Unregister(survey);
            Settings.Current.Save();

            if (_currentSurvey != null && _currentSurvey.IsEqualTo(survey))
            {
                _currentSurvey = null;
            }
        }

        /// <summary>
        /// Prompts the user to participate in the specified survey
        /// </summary>
        /// <param name="survey">The survey.</param>
        /// <returns>A <see cref="PromptForm.PromptResultEnum"/> representing the result of the prompt.</returns>
        public PromptForm.PromptResultEnum PromptForSurvey(ISurvey survey)
        {
            // Shows a modal prompt localized with _cultureInfo and named after the survey.
            PromptForm prompt = new PromptForm(_cultureInfo, survey.SurveyName, survey.CompanyName);

            ISBDUserInterfaceService uiService = (ISBDUserInterfaceService)Site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            // With an active application its own help file is used; with a UI service but no
            // active application the default help file is used; without a UI service no help path
            // is set.
            if (uiService != null && uiService.ActiveApplication != null)
            {
                prompt.HelpFilePath = HelpFileHelper.GetHelpFilePath(uiService.ActiveApplication);
            }
            else if (uiService != null)
            {
                prompt.HelpFilePath = HelpFileHelper.GetHelpFilePath();
            }

            prompt.StartPosition = FormStartPosition.CenterScreen;
            // Only an OK close yields the user's choice; any other close counts as Defer.
            if (prompt.ShowDialog() == DialogResult.OK)
            {
                 PromptForm.PromptResultEnum result = prompt.Result;
                    return result;
            }
            return PromptForm.PromptResultEnum.Defer;
        }

        /// <summary>
        /// This method wil launch the given survey
        /// </summary>
        /// <param name="survey">The Survey to run</param>
        public void LaunchSurvey(ISurvey survey)
        {
            // Non-normal surveys fetch fresh parameters on a worker first; normal ones were
            // refreshed during the alive check.
            if (survey.Type != SurveyType.Normal)
            {
                UpdateParameters(survey, true);
            }
            // Clears any deferral and saves before the survey runs.
            if (survey.IsDeferred)
            {
                Survey s = survey as Survey;
                s.IsDeferred = false;
            }
            Settings.Current.Save();
            // Silent surveys send their data in the background with no form and no completion
            // handler; every other type opens a survey window.
            if (survey.Type == SurveyType.Silent)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bg_SendData);
                bw.RunWorkerAsync(new object[2] {null, survey as Survey});
            }
            else
                ShowSurvey(survey);
        }
        /// <summary>
        /// Checks If the Survey is still alive
        /// </summary>
        /// <param name="survey"></param>
        /// <returns></returns>
        public bool IsSurveyAvailable(ISurvey survey)
        {
            // Synchronous alive check on the caller's thread; any exception, network or SOAP,
            // yields false.
            SurveyProxy.SurveyService service = WebService.Instance;
            try
            {
                return service.Alive(GetAppObject(survey), survey.TimesCompleted + 1, _locale, _serialNumber);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Looks the UI service up once through the site and caches it.
        /// </summary>
        private ISBDUserInterfaceService GetUIService()
        {
            if (oUIService == null)
                oUIService = (ISBDUserInterfaceService)Site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            return oUIService;
        }

        /// <summary>
        /// The window manager comes from the UI service, not the site; it is also cached after the
        /// first lookup.
        /// </summary>
        private ISBDWindowManagerService GetWindowManagerService()
        {
            ISBDUserInterfaceService oUIService = GetUIService();
            if (oWMService == null)
                oWMService = (ISBDWindowManagerService)oUIService.GetService(DALRONO_CLSID.CalbeTroPlatform_WindowManager_Service);
            return oWMService;
        }

        /// <summary>
        /// Opens the survey window at once with a local start page, registers it with the window
        /// manager, then fetches the real survey URL on a worker and loads it when that worker
        /// completes.
        /// </summary>
        private void ShowSurvey(ISurvey survey)
        {
            ISBDWindowManagerService oWMService = GetWindowManagerService();

            Survey cSurvey = survey as Survey;

            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // Reads the start page from an embedded resource of this assembly.
            Stream myStream = myAssembly.GetManifestResourceStream("CalbeTro.Platform.Surveys.Resources.start.htm");
            StreamReader myStreamReader;
            myStreamReader = new StreamReader(myStream);
            string start = myStreamReader.ReadToEnd();
            // Fills the %ACTUAL_DIRECTORY% placeholder with the common program files folder joined
            // to the desktop install directory, with backslashes turned to slashes, e.g.
            // C:\Program Files\Common Files\X becomes C:/Program Files/Common Files/X.
            string actualDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
                ALVEREN.DESKTOP_INSTALL_DIR);
            actualDir = actualDir.Replace("\\", "/");
            start = start.Replace("%ACTUAL_DIRECTORY%", actualDir);

            MemoryStream memstream = new MemoryStream();
            // ASCII encoding gives one byte per character, so start.Length is the byte count; any
            // non-ASCII character is written as '?'.
            memstream.Write(new ASCIIEncoding().GetBytes(start), 0, start.Length);
            memstream.Seek(0, SeekOrigin.Begin);

            // FormClosed drops the window from the user's list; SurveyCompleted counts a
            // completion and saves.
            MainForm form = new MainForm(_cultureInfo, survey);
            form.FormClosed += new FormClosedEventHandler(oForm_FormClosed);
            form.Stream(memstream);
            form.SurveyCompleted += new MainForm.SurveyCompletedHandler(oForm_SurveyCompleted);

            //create a wrapper object that implements ISBDWindow rather than IWin32Window
                //and so we can pass the ISBDWindow to the windowManagerService
            oWindowWrapper = new WindowWrapper(oWMService, form); 

            // Registers the window with the window manager, then records it under the current user
            // so SwitchWindows can hide or show it; if that user has no list, it is not tracked.
            object o = null;
            oWMService.Windows.Add(oWindowWrapper, DALRONOWindowType.DALRONO_WT_WIN32, ref o);
            if (lWindows.ContainsKey(Settings.Current.UserName))
            {
                lWindows[Settings.Current.UserName].Add(oWindowWrapper);
            }
            // The worker gets the form and survey; its completion handler shows the URL unless the
            // fetch was cancelled or failed.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bg_SendData);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            bw.RunWorkerAsync(new object[2] {form, cSurvey});
        }

        /// <summary>
        /// Finds the closed form in the current user's list by comparing native handles and removes
        /// that entry; a form not in the list leaves the list unchanged.
        /// </summary>
        private void oForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (lWindows.ContainsKey(Settings.Current.UserName))
            {
                List<ISBDWindow> windows = lWindows[Settings.Current.UserName];
                int i = 0;
                bool found = false;
                foreach (ISBDWindow window in windows)
                {
                    if (window.hWnd == ((Form) sender).Handle)
                    {
                        found = true;
                        break;
                    }
                    i++;
                }
                if (found && lWindows[Settings.Current.UserName].Count > i) 
                    lWindows[Settings.Current.UserName].RemoveAt(i);
            }
        }

        /// <summary>
        /// Worker that collects environment data, installed desktop applications and the survey's
        /// additional data, then asks the server for the survey URL. Silent surveys report success
        /// or failure through the events; others get a title and URL for their form.
        /// </summary>
        private void bg_SendData(object sender, DoWorkEventArgs e)
        {
            MainForm form = null; 
            Survey survey = null;
            // The argument array holds the form (null for silent surveys) and the survey.
            if (e != null)
            {
                object[] args = (object[])e.Argument;
                form = (MainForm)args[0]; 
                survey = (Survey)args[1];
            }
            SurveyProxy.SurveyService service = WebService.Instance;

            UserData surveyData = new UserData();

            PairOfStringString eos = new PairOfStringString();
            eos.Name = EnvironmentDataType.OperatingSystem.ToString();
            eos.Value = GetEnvironmentData(EnvironmentDataType.OperatingSystem);

            PairOfStringString sp = new PairOfStringString();
            sp.Name = EnvironmentDataType.ServicePacks.ToString();
            sp.Value = GetEnvironmentData(EnvironmentDataType.ServicePacks);

            PairOfStringString np = new PairOfStringString();
            np.Name = EnvironmentDataType.NETRuntimePacks.ToString();
            np.Value = GetEnvironmentData(EnvironmentDataType.NETRuntimePacks);

            PairOfStringString tm = new PairOfStringString();
            tm.Name = EnvironmentDataType.TotalMemory.ToString();
            tm.Value = GetEnvironmentData(EnvironmentDataType.TotalMemory);

            PairOfStringString sr = new PairOfStringString();
            sr.Name = EnvironmentDataType.ScreenResolution.ToString();
            sr.Value = GetEnvironmentData(EnvironmentDataType.ScreenResolution);

            PairOfStringString oh = new PairOfStringString();
            oh.Name = EnvironmentDataType.OtherHardware.ToString();
            oh.Value = GetEnvironmentData(EnvironmentDataType.OtherHardware);

            PairOfStringString sn = new PairOfStringString();
            sn.Name = EnvironmentDataType.SerialNumber.ToString();
            sn.Value = GetApplicationSerialNumber();

            PairOfStringString locale = new PairOfStringString();
            locale.Name = EnvironmentDataType.Locale.ToString();
            locale.Value = GetApplicationLocale();

            // Eight environment pairs in fixed order, each named by its EnvironmentDataType
            // member, e.g. Name "TotalMemory".
            surveyData.Environment = new PairOfStringString[8] { eos, sp, np, tm, sr, oh, sn, locale };

            // Loads the desktop application registry through its COM ProgID and lists each
            // registered name, numbered from 1, e.g. the first application is sent as Name "1".
            object obj = CalbeTro.Platform.DotNet.COM.Loader.CreateObjectFromProgID<object>("DALRONO.14.Platform.ApplicationRegistration");
            CApplicationRegistration reg = (CApplicationRegistration) obj;
            reg.Load();
            surveyData.DesktopApps = new PairOfStringString[reg.Count];
            for (int i = 0; i < reg.Count; i++)
            {
                surveyData.DesktopApps[i] = new PairOfStringString();
                surveyData.DesktopApps[i].Name = (i + 1).ToString();
                surveyData.DesktopApps[i].Value = reg.get_Name(i);
            }
            // Copies each additional-data key/value pair into the request's application array in
            // enumeration order.
            surveyData.Application = new PairOfStringString[survey.GetAdditionalDataAttributes().Count];
            int j = 0;

            foreach (KeyValuePair<string, string> keyValuePair in survey.GetAdditionalDataAttributes())
            {
                surveyData.Application[j] = new PairOfStringString();
                surveyData.Application[j].Name = keyValuePair.Key;
                surveyData.Application[j++].Value = keyValuePair.Value;
            }

            // Describes the application to the server from the survey, or from _currentSurvey when
            // no survey was passed.
            Application app = new Application();
            if (survey != null)
            {
                app.Name = survey.Application;
                app.Variant = survey.Variant;
                app.Version = survey.AppVersion;
                app.Type = (SurveyProxy.SurveyType)survey.Type;
            }
            else
            {
                app.Name = _currentSurvey.Application;
                app.Variant = _currentSurvey.Variant;
                app.Version = _currentSurvey.AppVersion;
                app.Type = (SurveyProxy.SurveyType)_currentSurvey.Type;
            }
            try
            {
                // For windowed surveys the title is fetched on a separate worker; it waits on the
                // same mutex, so it runs before or after the URL call, never at the same time.
                if (survey.Type != SurveyType.Silent)
                {
                    BackgroundWorker bwTitle = new BackgroundWorker();
                    bwTitle.DoWork += new DoWorkEventHandler(bgTitle_UpdateTitle);
                    bwTitle.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgTitle_Completed);
                    bwTitle.RunWorkerAsync(new object[] {form, app, survey.TimesCompleted + 1});
                }
                mutex.WaitOne();
                // The next attempt number is TimesCompleted + 1, matching the alive check.
                string surveyUrl = service.GetSurveyURL(app, surveyData, survey.TimesCompleted + 1, _locale, _serialNumber);
                e.Result = new object[2] { form, surveyUrl };
                // A silent survey has no window, so success is reported through both event styles.
                if (survey.Type == SurveyType.Silent)
                {
                    if (_onSurveySent != null)
                    {
                        _onSurveySent(this, null);
                    }
                    if (_surveySent != null)
                    {
                        _surveySent("Survey successfully completed.");
                    }
                }
                // Records this run and saves, for silent and windowed surveys alike.
                survey.LastRunDate = DateTime.Now;
                Settings.Current.Save();
            }
            catch (WebException ex)
            {
                // A network failure of a silent survey raises both failure events with the
                // exception text; a windowed survey shows the form's error display instead. Cancel
                // stops the URL from being displayed.
                if (survey.Type == SurveyType.Silent)
                {
                    if (_onSurveyFailed != null)
                    {
                        _onSurveyFailed(this, null);
                    }
                    if (_surveyFailed != null)
                    {
                        _surveyFailed(ex.ToString());
                    }
                }
                else
                    DisplayError(form, ex);
                e.Cancel = true;
            }
            catch (SoapException ex)
            {
                // SOAP faults take the same path as network failures.
                if (survey.Type == SurveyType.Silent)
                {
                    if (_onSurveyFailed != null)
                    {
                        _onSurveyFailed(this, null);
                    }
                    if (_surveyFailed != null)
                    {
                        _surveyFailed(ex.ToString());
                    }
                }
                else
                    DisplayError(form, ex);
                e.Cancel = true;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Runs only for windowed surveys; loads the fetched URL into the form.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                object[] completed = (object[])e.Result;
                DisplaySurvey((MainForm)completed[0], (string)completed[1]); 
            }
        }

        /// <summary>
        /// Fetches the window title for the attempt; any exception leaves Result null, so the
        /// completion handler does nothing.
        /// </summary>
        private void bgTitle_UpdateTitle(object sender, DoWorkEventArgs e)
        {
            MainForm form = null;
            Application app = null;
            int currentAttempts = 0;
            if (e != null)
            {
                object[] args = (object[])e.Argument;
                form = (MainForm)args[0];
                app = (Application)args[1];
                currentAttempts = (int)args[2];
                try
                {
                    mutex.WaitOne();
                    SurveyProxy.SurveyService service = WebService.Instance;
                    string text = service.GetSurveyTitle(app, currentAttempts, _locale, _serialNumber);
                    e.Result = new object[2] {form, text};
                }
                catch (WebException) {
                }
                catch (Exception) {
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Sets the title through form.Invoke because the form belongs to the UI thread, while this
        /// handler may run on a pool thread; a form already disposed is ignored.
        /// </summary>
        private void bgTitle_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Error == null)
                {
                    if (e.Result != null)
                    {
                        object[] p = (object[]) e.Result;
                        MainForm form = (MainForm) p[0];
                        string text = (string) p[1];
                        try
                        {
                            if (form != null)
                            {
                                form.Invoke(new UpdateBgFormTitleCallBack(UpdateBgFormTitle), new object[] {form, text});
                            }
                        }
                        catch (ObjectDisposedException) { }
                        catch (Exception) { }
                    }
                }
            }
        }

        #region Sage Private Methods

        /// <summary>
        /// Delegate shapes for marshalling title and URL updates onto the form's thread.
        /// </summary>
        private delegate void UpdateBgFormTitleCallBack(MainForm form, string text);

        private delegate void UpdateBgFormUrlCallBack(MainForm form, string url);

        /// <summary>
        /// Copies server prompt parameters into the survey. async runs them on a worker; otherwise
        /// the call blocks the caller. Any failure leaves the previous values unchanged.
        /// </summary>
        private void UpdateParameters(ISurvey survey, bool async)
        {
            Application app = GetAppObject(survey);

            if (async)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bg_GetParameters);
                // The worker receives the survey first and the application description second;
                // bg_GetParameters reads them at those indexes.
                ArrayList args = new ArrayList(2);
                args.Add(survey);
                args.Add(app);
                bw.RunWorkerAsync(args);
            }
            else
            {
                try
                {
                    SurveyProxy.SurveyService service = WebService.Instance;
                    mutex.WaitOne();
                    Parameters param = service.GetSurveyParameters(app);
                    Survey su = survey as Survey;
                    su.RunsBeforePrompt = param.RunsBeforePrompt;
                    su.DaysBeforePrompt = param.DaysBeforePrompt;
                    // The server's default defer days become the survey's DeferDays.
                    su.DeferDays = param.DefaultDeferDays;
                    su.DaysBeforeFirstPrompt = param.DaysBeforeFirstPrompt;
                    Settings.Current.Save();
                }
                catch (Exception) {
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Worker counterpart of the synchronous branch above: same four fields, same save, same
        /// silent handling of failures.
        /// </summary>
        private void bg_GetParameters(object sender, DoWorkEventArgs e)
        {
            try
            {
                ArrayList args = (ArrayList)e.Argument;
                SurveyProxy.SurveyService service = WebService.Instance;
                mutex.WaitOne();
                Parameters param = service.GetSurveyParameters((Application)args[1]);
                Survey su = (Survey)args[0];
                su.RunsBeforePrompt = param.RunsBeforePrompt;
                su.DaysBeforePrompt = param.DaysBeforePrompt;
                su.DeferDays = param.DefaultDeferDays;
                su.DaysBeforeFirstPrompt = param.DaysBeforeFirstPrompt;
                Settings.Current.Save();
            }
            catch (Exception) {
            }
            finally
            {
                mutex.ReleaseMutex();
            }

        }

        /// <summary>
        /// Invoked on the form's thread to set its title.
        /// </summary>
        private void UpdateBgFormTitle(MainForm form, string text)
        {
            form.Text = text;
        }

        /// <summary>
        /// Invoked on the form's thread to load the survey URL.
        /// </summary>
        private void UpdateBgFormUrl(MainForm form, string url)
        {
            form.ShowUrl(url);
        }

        private void DisplaySurvey(MainForm form, string url)
        {
            // An empty URL leaves the start page in place.
            if (url != String.Empty)
            {
                try
                {
                    if (form != null)
                    {
                        // Reading Handle creates the window handle if needed, since Invoke
                        // requires one to marshal to.
                        IntPtr h = form.Handle;
                        form.Invoke(new UpdateBgFormUrlCallBack(UpdateBgFormUrl), new object[] {form, url});
                    }
                }
                catch (ObjectDisposedException) {
                }
            }
        }

        /// <summary>
        /// Shows the form's own error view; the exception itself is not passed on.
        /// </summary>
        private void DisplayError(MainForm form, Exception exx)
        {
            form.DisplayError();
        }

        /// <summary>
        /// Static, so all instances in the process share one lock, and unnamed, so it does not
        /// reach other processes; every web call waits on it and releases it in finally.
        /// </summary>
        private static Mutex mutex = new Mutex();
        /// <summary>
        /// Reports no application operations.
        /// </summary>
        public DALRONOApplicationOperation Operations
        {
            get { return DALRONOApplicationOperation.DALRONO_OPERATION_NONE; }
        }

        #endregion

        /// <summary>
        /// Overload that discards the window found by the two-argument FindMainWindow.
        /// </summary>
        private MainForm FindMainWindow(CalbeTroPlatformInterfaces.ISBDApplication app)
        {
            ISBDWindow foundWindow;
            return FindMainWindow(app, out foundWindow);
        }

        #endregion
        #region Auxiliary private methods

        /// <summary>
        /// Builds the web-service application description; the survey type is converted by numeric
        /// value into the proxy's enum.
        /// </summary>
        private Application GetAppObject(ISurvey survey)
        {
            Application app = new Application();
            app.Name = survey.Application;
            app.Variant = survey.Variant;
            app.Version = survey.AppVersion;
            app.Type = (SurveyProxy.SurveyType) survey.Type;
            return app;
        }

        /// <summary>
        /// Counts one more completion, which raises the attempt number sent next time, and saves.
        /// </summary>
        private void oForm_SurveyCompleted(ISurvey survey)
        {
            Survey sur = survey as Survey;
            sur.TimesCompleted++;
            Settings.Current.Save();
        }

        private string GetApplicationSerialNumber()
        {
            return _serialNumber;
        }

        /// <summary>
        /// Empty locale falls back to the current thread's culture name, e.g. "en-GB".
        /// </summary>
        private string GetApplicationLocale()
        {
            if (_locale == String.Empty)
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            }
            return _locale;
        }

        /// <summary>
        /// Member names are sent as the environment pair names, so renaming one changes the data
        /// the server receives.
        /// </summary>
        private enum EnvironmentDataType
        {
            OperatingSystem,
            ServicePacks,
            NETRuntimePacks,
            TotalMemory,
            ScreenResolution,
            OtherHardware,
            SerialNumber,
            Locale
        }

        /// <summary>
        /// Creates each system-information object on first need and reuses it afterwards;
        /// SerialNumber, Locale and any other value fall to the default empty string, which is why
        /// bg_SendData fills those two from their own getters.
        /// </summary>
        private string GetEnvironmentData(EnvironmentDataType type)
        {
            switch (type)
            {
                case EnvironmentDataType.OperatingSystem:
                    if (OSinfo == null)
                    {
                        OSinfo = new OperatingSystemInfo();
                    }
                    return OSinfo.OSName + " " + OSinfo.OSName2 + " " + OSinfo.OSVersion;
                case EnvironmentDataType.ServicePacks:
                    if (OSinfo == null)
                    {
                        OSinfo = new OperatingSystemInfo();
                    }
                    return OSinfo.OSVersion;
                case EnvironmentDataType.NETRuntimePacks:
                    if (OSinfo == null)
                    {
                        OSinfo = new OperatingSystemInfo();
                    }
                    return OSinfo.DotNetFrameworkVersions;
                case EnvironmentDataType.TotalMemory:
                    if (systemInfo == null)
                    {
                        systemInfo = new ComputerSystemInfo();
                    }
                    return systemInfo.TotalPhysicalMemory;
                case EnvironmentDataType.ScreenResolution:
                    if (screenInfo == null)
                    {
                        screenInfo = new ScreenInfo();
                    }
                    return screenInfo.Resolution;
                case EnvironmentDataType.OtherHardware:
                    if (processorInfo == null)
                    {
                        processorInfo = new ProcessorInfo();
                    }
                    return processorInfo.ProcessorName + " " + processorInfo.ProcessorSpeed + " " +
                           processorInfo.ProcessorVersion;
                default:
                    return String.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Keeps the opt-back entry under the Help menu in step with whether the current normal
        /// survey is enabled: present when disabled, absent when enabled. Nothing happens without a
        /// UI service, current survey, stored survey, menu service or Help option.
        /// </summary>
        public void OptBackOption()
        {
            ISBDUserInterfaceService oUIService = GetUIService();
            if (oUIService != null && _currentSurvey != null)
            {
                ISurvey survey = Settings.Current.Surveys.GetSurvey(_currentSurvey.Application, _currentSurvey.Variant,
                                                          _currentSurvey.AppVersion, SurveyType.Normal);
                if (survey != null)
                {
                    ISBDMenuService oMenuService = (ISBDMenuService)oUIService.GetService(DALRONO_CLSID.CalbeTroPlatform_Menu_Service);
                    if (oMenuService != null)
                    {
                        DesktopUIHelper helper = new DesktopUIHelper();
                        if (!survey.Enabled)
                        {
                            // Registers the opt-back command only if it does not exist yet,
                            // captioned from the localized resources.
                            ISBDCommand command = helper.GetCommand(oUIService, c_OptBack);
                            if (command == null)
                            {
                                CommandDescriptor commandDescriptor = new CommandDescriptor(c_OptBack, Resources.OptBackCaption);
                                command = helper.RegisterCommand(oUIService, commandDescriptor);
                            }
                            ISBDOption helpOption = helper.GetMenuOption(oUIService, c_Help);
                            if (helpOption != null)
                            {
                                object key = c_OptBack;
                                // Removes any existing opt-back child before adding it, so
                                // repeated calls leave exactly one entry.
                                helpOption.Children.Remove(ref key);
                                OptionDescriptor optionDescriptor = new OptionDescriptor(c_OptBack);
                                helper.RegisterOption(helpOption.Children, command, optionDescriptor);
                            }
                        }
                        else
                        {
                            ISBDOption helpOption = helper.GetMenuOption(oUIService, c_Help);
                            if (helpOption != null)
                            {
                                object key = c_OptBack;
                                helpOption.Children.Remove(ref key);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazily created by GetEnvironmentData and kept for the life of the instance.
        /// </summary>
        private OperatingSystemInfo OSinfo = null;
        private ProcessorInfo processorInfo = null;
        private ScreenInfo screenInfo = null;
        private ComputerSystemInfo systemInfo = null;

        /// <summary>
        /// Set when the user accepts a survey and never cleared here, so after that the exit
        /// handler no longer arms displayPrompt.
        /// </summary>
        private bool surveyDisplayed = false;

        /// <summary>
        /// Writes and deletes per-user values under the Internet Settings ZoneMap Domains and
        /// EscDomains keys for one fixed domain and subdomain.
        /// </summary>
        private class TrustedSites
        {
            private const string domainsKeyLocation = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains";
            private const string escdomainsKeyLocation = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\EscDomains";
            private const string domain = @"keysurvey2.com";
            private const string subdomain = @"sage";

            public static void Add()
            {
                RegistryKey userKey = Registry.CurrentUser;
                // The path nests the subdomain under the domain; CreateSubKey creates missing keys
                // or opens existing ones, so repeated calls are harmless.
                string keyLocation = string.Format(@"{0}\{1}\{2}", domainsKeyLocation, domain, subdomain);
                RegistryKey reg = userKey.CreateSubKey(keyLocation);
                // Writes DWORD 2 under the value name "*" in both the Domains and EscDomains
                // trees.
                reg.SetValue("*", 0x2, RegistryValueKind.DWord);
                reg.Close();

                keyLocation = string.Format(@"{0}\{1}\{2}", escdomainsKeyLocation, domain, subdomain);
                reg = userKey.CreateSubKey(keyLocation);
                reg.SetValue("*", 0x2, RegistryValueKind.DWord);
                reg.Close();
            }

            /// <summary>
            /// Deletes the whole domain key with all subkeys from both trees, not just the
            /// subdomain key Add created.
            /// </summary>
            public static void Remove()
            {
                RegistryKey userKey = Registry.CurrentUser;
                string keyLocation = string.Format(@"{0}\{1}", domainsKeyLocation, domain);
                // Checks the key exists first because DeleteSubKeyTree throws when the key is
                // missing.
                RegistryKey reg = userKey.OpenSubKey(keyLocation);
                if (reg != null)
                    userKey.DeleteSubKeyTree(keyLocation);

                keyLocation = string.Format(@"{0}\{1}", escdomainsKeyLocation, domain);
                reg = userKey.OpenSubKey(keyLocation);
                if (reg != null)
                    userKey.DeleteSubKeyTree(keyLocation);
            }
        }
    }
}
