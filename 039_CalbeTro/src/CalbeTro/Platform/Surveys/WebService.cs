namespace CalbeTro.Platform.Surveys
{
    /// <summary>
    /// The one survey web service proxy of the process. Its address is the proxy's setting
    /// (CalbeTro_Platform_Surveys_SurveyProxy_SurveyService in the host's configuration file).
    /// </summary>
    internal static class WebService
    {
        private static readonly object _lock = new object();
        private static SurveyProxy.SurveyService _instance;

        public static SurveyProxy.SurveyService Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new SurveyProxy.SurveyService();
                    return _instance;
                }
            }
        }
    }
}
