namespace CalbeTro.Platform.Surveys {
	using System;
	using System.Runtime.InteropServices;
	using CalbeTroPlatformInterfaces;

	/// <summary>
	/// The survey type used when requesting a survey from the SurveyService.
	/// </summary>
	[Guid("DB90C699-ADF8-4CCF-A7EE-75B5BA2CBE49")]
	[ComVisible(true)]
	public enum SurveyType : int {
		/// <summary>
		/// These values are COM-visible, so existing COM clients depend on each number staying the
		/// same. Renumbering, removing or reordering members would change what those callers send
		/// and receive. The proxy SurveyType in the web service namespace declares the same names
		/// in the same order, so its implicit values also run from 0 to 9. Any new member has to go
		/// at the end in both enums, or the two will stop lining up by number. That also holds for
		/// the names, since XML serialization writes proxy enum values by name.
		/// </summary>
		Normal = 0,
		Silent = 1,
		Error = 2,
		Comments = 3,
		/// <summary>
		/// The six UserSurvey slots take the values 4 to 9. A survey is requested and registered by
		/// type, so each slot can only stand for one survey definition at a time.
		/// </summary>
		UserSurvey1 = 4,
		UserSurvey2 = 5,
		UserSurvey3 = 6,
		UserSurvey4 = 7,
		UserSurvey5 = 8,
		UserSurvey6 = 9
	}

	/// <summary>
	/// Defines how a survey gets registered for use with the SurveyService.  
	/// When registering a survey, an application specifies the name of the survey,
	/// the application it is to take effect in, and optionally the version and locale.
	/// The SurveyService will determine whether survey should be displayed ever,
	/// and has various methods to indicate that the survey has been completed,
	/// has been deferred, or should be displayed (depending on the application and dates/times).
	/// Surveys can also have additional data attached to them for use as required, and can be
	/// enabled and disabled so that they don't prompt if not required.
	/// </summary>
	[Guid("8AAFBC2E-6E14-4588-A821-1CAFBDF6833B")]
	[ComVisible(true)]
	public interface ISurvey {
		/// <summary>
		/// Gets the name of the survey, as defined in the survey XML file.
		/// </summary>
		string SurveyName { get; }
		/// <summary>
		/// Gets the name of the application, as defined in the survey XML file.
		/// </summary>
		string Application { get; }
		/// <summary>
		/// Gets the application variant, as defined in the survey XML file
		/// </summary>
		string Variant { get; }
		/// <summary>
		/// Gets the application version, as defined in the survey XML file.
		/// </summary>
		string AppVersion { get; }
		/// <summary>
		/// Gets the company name, as defined in the survey XML file.
		/// </summary>
		string CompanyName { get; }
		/// <summary>
		/// Gets the survey type related to this survey.
		/// </summary>
		SurveyType Type { get; }
		/// <summary>
		/// Gets a flag indicating whether the survey has been deferred.
		/// </summary>
		bool IsDeferred { get; }
		/// <summary>
		/// Gets the date/time that the survey was last run.
		/// </summary>
		DateTime LastRunDate { get; }
		/// <summary>
		/// Gets the number of times that the survey owner (application) has been run.
		/// </summary>
		int AppRunCount { get; }
		/// <summary>
		/// Gets a flag indicating whether the survey is due.
		/// </summary>
		bool IsDue { get; }
		/// <summary>
		/// Gets or sets a flag indicating whether the survey is enabled.
		/// </summary>
		bool Enabled { get; set; }
		/// <summary>
		/// Override this to pass additional data to the SurveyService.
		/// These will be appended as comments.
		/// </summary>
		/// <returns></returns>
		ISBDAttributes2 GetAdditionalData();
		/// <summary>
		/// Override this to process the additional data from the SurveyService.
		/// This data will have been captured as comments.
		/// </summary>
		/// <param name="data"></param>
		void SetAdditionalData(ISBDAttributes2 data);
		/// <summary>
		/// Returns a flag indicating whether this survey is the same as the survey passed.
		/// </summary>
		/// <param name="survey"></param>
		/// <returns></returns>
		bool IsEqualTo(ISurvey survey);
		/// <summary>
		/// Gets or sets the number of times that the survey has been completed.
		/// </summary>
		int TimesCompleted { get; set; }

		#region User prompt logic settings
		/// <summary>
		/// Gets the default number of days before a survey is re-prompted once deferred by the user.
		/// </summary>
		int DeferDays { get; }
		/// <summary>
		/// Gets the number of days since the survey was last seen by the user before it should be prompted for again.
		/// </summary>
		int DaysBeforePrompt { get; }
		/// <summary>
		/// Gets the number of times that the app should be run since the survey was last seen by the user before it should be prompted for again.
		/// A setting of zero means that the app run count will not be tracked and reset upon the next prompting.
		/// </summary>
		int RunsBeforePrompt { get; }
		/// <summary>
		/// Gets the number of days since the user first ran this application, that the survey should be prompted.
		/// A setting of zero means that the app usage time will not be tracked and reset upon the next prompting.
		/// </summary>
		int DaysBeforeFirstPrompt { get; }
		#endregion
	}
}
