using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Persistence;
using CalbeTroPlatformInterfaces;
using System.Runtime.InteropServices;
using CalbeTro.Platform.Surveys;
using CalbeTro.Platform.Surveys.Properties;
using System.Collections.Generic;

namespace CalbeTro.Platform.Surveys
{
    public class RegisteredSurveys : ArrayList
    {
        public RegisteredSurveys()
        { }

        /// <summary>
        /// Every item must be a Survey, or this cast throws InvalidCastException.
        /// </summary>
        public new Survey this[int index]
        {
            get { return (Survey)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Surveys are matched on application, variant, version and type. A match only updates the
        /// name and adds a run. A new entry must be a Survey instance, because any other ISurvey
        /// casts to null and fails on the next line. New entries start with a run count of zero.
        /// </summary>
        public void Register(ISurvey survey)
        {
            Survey s = GetSurvey(survey.Application, survey.Variant, survey.AppVersion, survey.Type) as Survey;
            if (s != null)
            {
                s.SurveyName = survey.SurveyName;
                s.AddAppRun();
            }
            else
            {
                Survey us = survey as Survey;
                us.AppInitDate = DateTime.Now;
                Add(us);
                Settings.Current.Save();
            }
        }

        public void Unregister(string application, string variant, string version, SurveyType type)
        {
            ISurvey s = GetSurvey(application, variant, version,type);
            if (s!=null)
            {
                // Removing from an ArrayList while enumerating it invalidates the enumerator, so
                // the loop must stop right after the removal.
                foreach (Survey s1 in this)
                {
                    if (s1.Application ==application && s1.Variant == variant 
                        && s1.AppVersion == version && s1.Type == type)
                    {
                        Remove(s1);
                        Settings.Current.Save();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Matching uses IsEqualTo, which ignores Type, so the first entry with the same
        /// application, variant and version is removed whatever its type.
        /// </summary>
        public void Unregister(ISurvey survey)
        {
            foreach (Survey s in this)
            {
                if (s.IsEqualTo(survey))
                {
                    Remove(s);
                    Settings.Current.Save();
                    return;
                }
            }
        }
        public bool Contains(string application, string variant, string version, SurveyType type)
        {
            return GetSurvey(application, variant,version, type) != null;
        }

        /// <summary>
        /// Comparisons here are exact and case-sensitive. The first match wins, and null means no
        /// match.
        /// </summary>
        public ISurvey GetSurvey(string application, string variant, string appVersion, SurveyType type)
        {
            ISurvey survey = null;
            foreach (ISurvey s in this)
            {
                if (s.Application == application && s.Variant == variant 
                    && s.AppVersion == appVersion && s.Type == type)
                {
                    survey = s;
                    break;
                }
            }
            return survey;
        }
    }

    public class Settings
    {
        private static Settings _oCurrent;
        private RegisteredSurveys _oSurveys;

        private static string _strFileName;
        private static string _userName;

        public Settings()
        {
            _oSurveys = new RegisteredSurveys();
        }

        public string UserName
        {
            get { return _userName; }
        }
        /// <summary>
        /// Set the user name so that the application and edition of the licence can be worked out and 
        /// thus the correct settings file can be used to store and use information
        /// </summary>
        /// <param name="userName"></param>
        public static void SetUserName(string userName)
        {
            // Switching user drops the cached instance so that the next Current loads that user's
            // file. The file path is rebuilt on every call, even for the same user.
            if (userName != _userName)
            {
                _userName = userName;
                _oCurrent = null;
            }
            string strSettingsFile = string.Empty;
            IPersistence persistence;
            persistence = new PersistenceHelper();

            if (persistence.CheckForStorageKeyPath(KeyPath.Storage))
            {
                strSettingsFile = persistence.GetRegistryValue(KeyPath.Storage);
            }
            else
            {
                /*
				** Fall back to a default location if no storage path is registered
				*/
                strSettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Sage\DALRONO Surveys");
            }

            // Each user gets a separate "Settings.<user>.xml" in the storage folder.
            strSettingsFile = Path.Combine(strSettingsFile, "Settings." + userName + ".xml");
            _strFileName = strSettingsFile;
        }

        public static Settings Current
        {
            get
            {
                // SetUserName must run before this, and an empty name throws.
                if (_userName == string.Empty)
                {
                    throw new Exception("UserName must be set");
                }
                if (_oCurrent == null)
                {
                    _oCurrent = Load();
                }
                return _oCurrent;
            }
        }


        public RegisteredSurveys Surveys
        {
            get { return _oSurveys; }
            set { _oSurveys = value; }
        }

        /// <summary>
        /// A missing file, or one that fails to deserialize, yields empty settings. The next Save
        /// then overwrites that file.
        /// </summary>
        private static Settings Load()
        {
            if (!File.Exists(_strFileName))
            {
                return new Settings();
            }

            try
            {
                using (Stream stream = File.OpenRead(_strFileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                    return (Settings)serializer.Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return new Settings();
            }
        }

        /// <summary>
        /// File.Create truncates the file before serializing. A serialization error is only written
        /// to the console, so the file can be left partly written, and Load then treats it as
        /// empty.
        /// </summary>
        public void Save()
        {
            string parentDir = Path.GetDirectoryName(_strFileName);
            // CreateDirectory is needed on first use, because the fallback folder may not exist
            // yet.
            if (!Directory.Exists(parentDir))
            {
                //The directory does not exist. Create the directory.
                Directory.CreateDirectory(parentDir);
            }

            // Save the settings file
            using (Stream stream = File.Create(_strFileName))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                    serializer.Serialize(stream, this);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }

            }
        }
    }

    [ProgId("DALRONO.14.Platform.Surveys.Survey")]
    [Guid("349442AD-AC5D-4403-B6E8-3987610975B6")]
    [ComVisible(true)]
    public class Survey : ISurvey
    {
        #region [ private members ]
        /// <summary>
        /// These are only starting values. Each survey carries its own copies through public
        /// properties, so values saved in the XML file override them on load.
        /// </summary>
        const int DEFAULT_DEFER_DAYS = 10;
        const int DAYS_BEFORE_PROMPT = 90;
        const int RUNS_BEFORE_PROMPT = 30;
        const int DAYS_BEFORE_FIRST_PROMPT = 30;



        private string _surveyName = null;
        private string _application = null;
        private string _variant = null;
        private string _appVersion = null;
        private string _companyName = "Sage";
        private SurveyType _surveyType;
        private DateTime _lastRunDate;
        private int _appRunCount;
        private DateTime _appInitDate;
        private bool _enabled = true;
        private int _deferDays = DEFAULT_DEFER_DAYS;
        private int _daysBeforePrompt = DAYS_BEFORE_PROMPT;
        private int _runsBeforePrompt = RUNS_BEFORE_PROMPT;
        private int _daysBeforeFirstPrompt = DAYS_BEFORE_FIRST_PROMPT;
        private bool _deferred;
        private DateTime _deferredUntil;
        private int _timesCompleted;
        /// <summary>
        /// XmlSerializer writes public members only, and no public property exposes the attributes,
        /// so additional data lives only in memory.
        /// </summary>
        [NonSerialized]
        private IAttributes _attributes;
        #endregion

        #region [ public properties / methods ]
        /// <summary>
        /// How many times has a survey been completed
        /// </summary>
        public int TimesCompleted
        {
            get { return _timesCompleted; }
            set { _timesCompleted = value; }
        }
        /// <summary>
        /// Defer days is the number of days to defer a prompt if the prompt is deferred. 
        /// E.g. Never Mind at 40 days, defer it for 10 and then prompt again
        /// </summary>
        public int DeferDays
        {
            get { return _deferDays; }
            set { _deferDays = value; }
        }

        /// <summary>
        /// How many days before the next prompt
        /// </summary>
        public int DaysBeforePrompt
        {
            get { return _daysBeforePrompt; }
            set { _daysBeforePrompt = value; }
        }

        public int DaysBeforeFirstPrompt
        {
            get { return _daysBeforeFirstPrompt; }
            set { _daysBeforeFirstPrompt = value; }
        }

        /// <summary>
        /// How many run of the application should be executed before a prompt is shown
        /// </summary>
        public int RunsBeforePrompt
        {
            get { return _runsBeforePrompt; }
            set { _runsBeforePrompt = value; }
        }
        #endregion

        public Survey()
        {
        }

        public Survey(string application, string variant, string appVersion, string surveyName, long surveyID, string Url)
        {
            _surveyName = surveyName;
            _application = application;
            _variant = variant;
            _appVersion = appVersion;
        }
        public Survey(string application, string variant, string appVersion, SurveyType type)
        {
            _application = application;
            _variant = variant;
            _appVersion = appVersion;
            _surveyType= type;
        }

        /// <summary>
        /// Exposing a .NET type such as IAttributes to a COM automation client requires a marshalling class that 
        /// converts the types into types that VB can use.
        /// CalbeTroPlatformInterfaces.ISBDAttributes is an example taken from the interface Ipersistance within the 
        /// Platform COM code. It is an interface class that exposes an attributes like functionality that can be 
        /// used within COM automation like VB
        /// 
        /// Within the .NET class the code will call GetAdditionalDataAttributes and will get back an object of type
        /// IAttributes. 
        /// 
        /// COM clients would require ISBDAttributes interface to be impletmented as below in the method GetAdditionalData. 
        /// However rather than implenting ISBDAttributes (which maybe unsuitable if it was being used for 
        /// another persistance object, which is the case in the DALRONOPlatform) you could create a new interface
        /// e.g ISBDSurveyAttributes which had similar functionlaity and in the case of this method remained read-only
        /// 
        /// </summary>
        /// <returns>IAttributes</returns>
        public IAttributes GetAdditionalDataAttributes()
        {
            // The same instance is returned each time, so changes made by callers persist on this
            // survey.
            if (_attributes == null)
            {
                _attributes = new Attributes();
            }
            return _attributes;
        }

        /// <summary>
        /// A new COM attribute object is created on every call, and it gets a copy of the current
        /// entries. The ProgID must be registered (or its class loaded), or the Loader throws.
        /// </summary>
        public ISBDAttributes2 GetAdditionalData()
        {
            ISBDAttributes2 ia = CalbeTro.Platform.DotNet.COM.Loader.CreateObjectFromProgID<ISBDAttributes2>("DALRONO.14.Platform.Attributes");


            if ((_attributes != null) && (_attributes.Count > 0))
            {

                foreach (KeyValuePair<string, string> kvp in _attributes)
                {
                    object o = kvp.Value;
                    // The COM Add takes its value by ref as an object, so the string is boxed into
                    // a local first.
                    ia.Add(kvp.Key, ref o);
                }
            }

            return ia;
        }
        public void SetAdditionalData(ISBDAttributes2 data)
        {
            // This replaces all existing entries. Any value that is not a string is stored as
            // null.
            _attributes = new Attributes();
            foreach (string s in data.Keys)
            {
                _attributes.Add(s, data[s] as string);
            }
        }

        /// <summary>
        /// Name of the survey that points to the questions
        /// </summary>
        public string SurveyName
        {
            get { return _surveyName; }
            set { _surveyName = value; }
        }

        /// <summary>
        /// Application that this survey belongs to
        /// </summary>
        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// Variant of the application that this survey belongs to
        /// </summary>
        public string Variant
        {
            get { return _variant; }
            set { _variant = value; }
        }

        /// <summary>
        /// Version of the application that this survey belongs to
        /// </summary>
        public string AppVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }
        /// <summary>
        /// Companyname of the party offering the survey
        /// </summary>
        public string CompanyName
        {
            get {
				return _companyName; 
			}
            set { 
				_companyName = value; 
			}
        }

        public SurveyType Type
        {
            get { return _surveyType; }
            set { _surveyType = value; }
        }

        /// <summary>
        /// Date this application was last started
        /// </summary>
        public DateTime LastRunDate
        {
            get { return _lastRunDate; }
            set { _lastRunDate = value; }
        }

        /// <summary>
        /// The whole settings file is rewritten on each run. The count only reaches disk if this
        /// survey belongs to Settings.Current.
        /// </summary>
        public void AddAppRun()
        {
            _appRunCount++;
            Settings.Current.Save();
        }

        /// <summary>
        /// How many times has the application been run
        /// </summary>
        public int AppRunCount
        {
            get { return _appRunCount; }
            set { _appRunCount = value; }
        }

        /// <summary>
        /// When was the application first run
        /// </summary>
        public DateTime AppInitDate
        {
            get { return _appInitDate; }
            set { _appInitDate = value; }
        }

        /// <summary>
        /// Is the survey enabled
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }


        /// <summary>
        /// The deferral counts from now. With the default of 10 days, deferring today sets the
        /// deferred-until date ten days ahead.
        /// </summary>
        public void Defer()
        {
            Defer(DateTime.Now.Add(new TimeSpan(_deferDays, 0, 0, 0)));
        }

        public void Defer(DateTime until)
        {
            _deferred = true;
            _deferredUntil = until;

        }

        public bool IsDeferred
        {
            get { return _deferred; }
            set { _deferred = value; }
        }

        /// <summary>
        /// This property is read-only, so XmlSerializer does not write it and the deferral date is
        /// lost on reload. IsDeferred is persisted.
        /// </summary>
        public DateTime DeferredUntilDate
        {
            get { return _deferredUntil; }
        }
		
        /// <summary>
        /// While deferred, the prompt is due once DeferDays have passed since LastRunDate, so 10
        /// defer days with a last run 12 days ago means due. DeferredUntilDate is not read here.
        /// When not deferred, the first prompt and later prompts follow separate rules.
        /// </summary>
        public bool IsDue
        {
            get
            {
                if (!Enabled)
                {
                    return false;
                }
                // LastRunDate stays DateTime.MinValue until something sets it, so AppInitDate is
                // the baseline until a run date is recorded.
                DateTime sinceDate = LastRunDate > AppInitDate ? LastRunDate : AppInitDate;
                TimeSpan timeSince = DateTime.Now.Subtract(sinceDate);
                bool isDue = true;
                // Check to see if there are any conditions that would mean it wasn't due
                if (!IsDeferred)
                {
                    if (LastRunDate == DateTime.MinValue)
                    {
                        // No prompt has been recorded yet. With the default 30 runs, a count of 29
                        // gives 30 > 30 and is not due, while a count of 30 is due. It is also due
                        // once more than 30 days have passed since AppInitDate.
                        isDue = (AppRunCount + 1 > _runsBeforePrompt || timeSince.TotalDays > _daysBeforeFirstPrompt);
                    }
                    else
                    {
                        // After a recorded run date, only elapsed time counts. With the default,
                        // that is more than 90 days since LastRunDate.
                        isDue = timeSince.TotalDays > _daysBeforePrompt;
                    }
                }
                else
                {
                    isDue = DateTime.Now > LastRunDate + new TimeSpan(_deferDays, 0, 0, 0);
                }
                return isDue;
            }
        }

        /// <summary>
        /// Application and variant are compared case-insensitively, while version is compared
        /// case-sensitively. Type is ignored, and a null survey is never equal.
        /// </summary>
        public bool IsEqualTo(ISurvey survey)
        {
            bool equal = false;
            if (survey != null)
            {
                equal = string.Compare(this.Application, survey.Application, true) == 0 &&
                    string.Compare(this.Variant, survey.Variant, true) == 0 &&
                    string.Compare(this.AppVersion, survey.AppVersion) == 0;
            }
            return equal;
        }

    }
}
