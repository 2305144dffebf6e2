// Stand-in for the native accounts application's calls of the survey service (part 039), absent with the
// native program: a Survey menu whose commands make the calls the application made (register the
// application and its surveys, prompt, launch, check, unregister), and the desktop's Help menu, where the
// service adds its OptBack entry. Two more steps of a scripted run play what happens to the application:
//   --exit=<application>   the application closes (the desktop tells the services it exited)
//   --user=<name>          the application's user changes (it tells the survey service: ChangeUser)
using System;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Surveys;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace DesktopHost
{
    public partial class Desktop
    {
        internal NativeApplication Native { get { return _applications.OfType<NativeApplication>().FirstOrDefault(); } }

        private bool ApplicationStep(string step)
        {
            if (step.StartsWith("--exit="))
            {
                ISBDApplication application = _applications.Find(a => a.Name == step.Substring(7));
                if (application != null) UI.OnOperationInvoked(DALRONOOperationType.DALRONOOperationType_Exited, application, null);
                return application != null;
            }
            if (!step.StartsWith("--user=")) return false;
            Native.UserName = step.Substring(7);
            Console.WriteLine("user {0}", Native.UserName);
            NativeSurveyCalls calls = GetService(NativeSurveyCalls.Id) as NativeSurveyCalls;
            if (calls != null) calls.Call("ChangeUser", s => s.ChangeUser(null));
            return true;
        }
    }

    /// <summary>The native application's survey calls, as commands of the Survey menu.</summary>
    [Guid("5C0E7A3B-2D4F-4B8E-A1C6-9F3D2E7B6A15")]
    public class NativeSurveyCalls : ISBDService, ISBDOperationNotify
    {
        public static readonly Guid Id = new Guid("5C0E7A3B-2D4F-4B8E-A1C6-9F3D2E7B6A15");
        private static readonly string[][] Commands =
        {
            new[] { "SurveyRegisterApplication", "Register application" }, new[] { "SurveyRegister", "Register survey" },
            new[] { "SurveyRegisterSilent", "Register silent survey" }, new[] { "SurveyGet", "Show survey" },
            new[] { "SurveyPrompt", "Prompt if due" }, new[] { "SurveyLaunch", "Launch survey" },
            new[] { "SurveyLaunchSilent", "Send silent survey" }, new[] { "SurveyAvailable", "Is the survey available" },
            new[] { "SurveyUnregister", "Unregister survey" },
        };
        private bool _listening;

        public Guid Identifier { get { return Id; } }
        public string Name { get { return "Native application's survey calls"; } }
        public ISBDAttributes Attributes { get { return null; } }
        public ISBDServiceSite Site { get; set; }
        public ISBDService GetService(Guid Identifier) { return Site.GetService(Identifier); }

        private ISurveyService Surveys { get { return (ISurveyService)Site.GetService(DALRONO_CLSID.CalbeTroPlatform_Survey_Service); } }

        public void Startup()
        {
            ISBDUserInterfaceService ui = (ISBDUserInterfaceService)Site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            DesktopUIHelper helper = new DesktopUIHelper();
            ISBDOptions options = ((ISBDMenuService)ui.GetService(DALRONO_CLSID.CalbeTroPlatform_Menu_Service)).Options;
            ISBDOption menu = helper.RegisterOption(options, helper.RegisterCommand(ui, new CommandDescriptor("SurveyMenu", "&Survey") { Type = DALRONOCommandType.DALRONOCommandType_ButtonPopup }), new OptionDescriptor("SurveyMenu"));
            foreach (string[] command in Commands)
                helper.RegisterOption(menu.Children, helper.RegisterCommand(ui, new CommandDescriptor(command[0], command[1])), new OptionDescriptor(command[0]));
            ((Desktop)Site).HelpMenu();
            ((ISBDSupportsOperationNotify)ui).Add(this);
        }

        public void Shutdown()
        {
            ((ISBDSupportsOperationNotify)Site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service)).Remove(this);
        }

        /// <summary>Makes one call of the survey service, reporting a refusal instead of failing.</summary>
        internal void Call(string name, Action<ISurveyService> call)
        {
            try
            {
                call(Surveys);
            }
            catch (Exception e)
            {
                Console.WriteLine("survey {0} refused: {1}", name, (e.InnerException ?? e).Message);
            }
        }

        private static void Show(ISurvey survey, SurveyType type)
        {
            if (survey == null)
                Console.WriteLine("survey {0}: not registered", type);
            else
                Console.WriteLine("survey {0}: enabled={1} due={2} deferred={3} runs={4} completed={5} parameters={6}/{7}/{8}/{9}", survey.Type,
                    survey.Enabled, survey.IsDue, survey.IsDeferred, survey.AppRunCount, survey.TimesCompleted,
                    survey.DeferDays, survey.DaysBeforePrompt, survey.RunsBeforePrompt, survey.DaysBeforeFirstPrompt);
        }

        public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
            ISBDCommand command = Source as ISBDCommand;
            if (Type != DALRONOOperationType.DALRONOOperationType_InvokeCommand || command == null || !command.Name.StartsWith("Survey")) return;
            NativeApplication application = ((Desktop)Site).Native;
            switch (command.Name)
            {
                case "SurveyRegisterApplication":
                    Call("RegisterApplication", s =>
                    {
                        s.RegisterApplication(application, application.Name, ConfigurationManager.AppSettings["Variant"], ConfigurationManager.AppSettings["Version"],
                            ConfigurationManager.AppSettings["SerialNumber"], ConfigurationManager.AppSettings["Locale"]);
                        s.SurveySent += (o, e) => Console.WriteLine("survey sent");
                        s.SurveyFailed += (o, e) => Console.WriteLine("survey failed");
                        Console.WriteLine("survey application registered: {0} for user {1}", application.Name, application.UserName);
                    });
                    break;
                case "SurveyRegister":
                case "SurveyRegisterSilent":
                    SurveyType type = command.Name == "SurveyRegister" ? SurveyType.Normal : SurveyType.Silent;
                    Call("RegisterSurvey", s => Show(s.RegisterSurvey(type), type));
                    break;
                case "SurveyGet":
                    Call("GetSurvey", s => Show(s.GetSurvey(SurveyType.Normal), SurveyType.Normal));
                    break;
                case "SurveyPrompt":
                    Call("PromptIfDue", s => s.PromptIfDue(s.GetSurvey(SurveyType.Normal)));
                    break;
                case "SurveyLaunch":
                case "SurveyLaunchSilent":
                    type = command.Name == "SurveyLaunch" ? SurveyType.Normal : SurveyType.Silent;
                    Call("LaunchSurvey", s => { ISurvey survey = s.GetSurvey(type); if (survey == null) Show(null, type); else s.LaunchSurvey(survey); });
                    break;
                case "SurveyAvailable":
                    Call("IsSurveyAvailable", s => Console.WriteLine("survey available: {0}", s.IsSurveyAvailable(s.GetSurvey(SurveyType.Normal))));
                    break;
                case "SurveyUnregister":
                    Call("UnregisterSurvey", s => { s.UnregisterSurvey(s.GetSurvey(SurveyType.Normal)); Show(s.GetSurvey(SurveyType.Normal), SurveyType.Normal); });
                    break;
            }
        }
    }
}
