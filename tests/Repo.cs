using System;
using System.IO;

namespace Enterprise.Tests
{
    // The checkout the tests run from: the folder holding Enterprise.sln, above the test assembly.
    static class Repo
    {
        public static readonly string Root = Find();

        static string Find()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Enterprise.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
