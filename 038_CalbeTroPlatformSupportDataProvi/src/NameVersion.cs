/*
 * Immutable pair of a name and a version string, set once through the constructor and read as
 * public fields.
 */
using System;

namespace CalbeTro.Platform.Support.DataProvider
{
    public struct NameVersion
    {
        public readonly string Name;
        public readonly string Version;

        public NameVersion(string name, string version) {
            Name = name;
            Version = version;
        }
    }
}
