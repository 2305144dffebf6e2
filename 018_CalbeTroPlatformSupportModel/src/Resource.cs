using System.IO;

namespace CalbeTro.Platform.Support.Model
{
    /// <summary>
    /// The model's resources: the two report schemas, the page's stylesheet and the progress, e-mail and
    /// error pages, embedded from the Resources folder.
    /// </summary>
    internal static class Resource
    {
        internal static string ApplicationSupportInfo { get { return Read("ApplicationSupportInfo.xsd"); } }
        internal static string SupportInfo { get { return Read("SupportInfo.xsd"); } }
        internal static string support_page { get { return Read("support_page.xslt"); } }
        internal static string error { get { return Read("error.html"); } }
        internal static string ProgressPage { get { return Read("ProgressPage.html"); } }
        internal static string SendingEmailProgressPage { get { return Read("SendingEmailProgressPage.html"); } }

        private static string Read(string name)
        {
            using (Stream stream = typeof(Resource).Assembly.GetManifestResourceStream("CalbeTro.Platform.Support.Model.Resources." + name))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
