using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Surveys
{
    /// <summary>The COM events of the survey service (raised as _SurveySent and _SurveyFailed).</summary>
    [Guid("37615426-AE1A-4C7B-A460-2F9AA51AE878")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISurveyServiceEvents
    {
        [DispId(1)]
        void _SurveySent(string message);

        [DispId(2)]
        void _SurveyFailed(string message);
    }
}
