// Stand-in for the launch-pad library (sgLaunchpad): the handler and configuration interfaces the accounts
// program implements, the test configuration it prefers, and a manager that reports the page it is asked to
// launch (there is no launch-pad window to open here).
using System;
using System.IO;
using System.Xml.Linq;

namespace sgLaunchpad
{
    public interface IClientHandler
    {
        string GetName();
        string GetValue();
        object Handle(string argument);
    }

    public interface ILaunchpadConfig
    {
        string BaseUri { get; }
        bool TestInLive { get; }
        string TestHarnessUrl { get; }
    }

    public interface ILaunchpadConfigManager
    {
        ILaunchpadConfig Load();
    }

    public class LaunchpadManager
    {
        public void Launch(IntPtr parent, int pageId, bool show)
        {
            Console.WriteLine("launchpad: page " + pageId + " under window " + parent + (show ? ", shown" : ""));
        }
    }

    // The test configuration: LaunchpadTestConfig.xml in the working folder,
    // <LaunchpadConfig BaseUri="..." TestInLive="true|false" TestHarnessUrl="..." />.
    public static class TestLaunchpadConfigManager
    {
        static string FileName => Path.Combine(Environment.CurrentDirectory, "LaunchpadTestConfig.xml");

        public static bool Exists()
        {
            return File.Exists(FileName);
        }

        public static ILaunchpadConfig Load()
        {
            XElement root = XDocument.Load(FileName).Root;
            return new TestConfig
            {
                BaseUri = (string)root.Attribute("BaseUri"),
                TestInLive = (bool?)root.Attribute("TestInLive") ?? false,
                TestHarnessUrl = (string)root.Attribute("TestHarnessUrl"),
            };
        }

        class TestConfig : ILaunchpadConfig
        {
            public string BaseUri { get; set; }
            public bool TestInLive { get; set; }
            public string TestHarnessUrl { get; set; }
        }
    }
}
