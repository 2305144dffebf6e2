/*
 * COM-visible dual interface for a service that registers an application and its surveys, then
 * prompts for, launches and unregisters them. It also reports the outcome of sending a survey
 * through two events.
 */
using DorreZo;
using static CalbeTro.Platform.Surveys.UI.PromptForm;
using CalbeTroPlatformInterfaces;
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Surveys
{
	/// <summary>
	/// This fixed GUID is the interface's COM identity, so COM clients built against it depend on
	/// it staying unchanged.
	/// </summary>
	[Guid("3797D008-CE29-40EC-8070-EDE4E3618394")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ISurveyService : ISBDService, ISBDComponent,
		ISBDServiceProvider
	{
        void RegisterApplication(ISBDApplication application,
            string applicationname, string variant,
            string appVersion,
            string serialNumber, string locale);

        ISurvey RegisterSurvey(SurveyType type);

		ISurvey GetSurvey(SurveyType type);

		void UnregisterSurvey(ISurvey survey);

		void LaunchSurvey(ISurvey survey);

		void ChangeUser(ISBDAttributes2 attributes);

		/// <summary>
		/// Returns the PromptResultEnum defined on PromptForm, which is imported through the using
		/// static directive.
		/// </summary>
		PromptResultEnum PromptForSurvey(ISurvey survey);

		void PromptIfDue(ISurvey survey);

		bool IsSurveyAvailable(ISurvey survey);

		event System.EventHandler SurveySent;

		event System.EventHandler SurveyFailed;
	}
}
