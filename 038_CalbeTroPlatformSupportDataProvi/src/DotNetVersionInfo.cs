/*
 * Immutable pairing of a version string and a service pack number. Both are fixed by the internal
 * constructor and exposed only through read-only properties.
 */
namespace CalbeTro.Platform.Support.DataProvider
{
    internal class DotNetVersionInfo
    {
        private string version_;
        private uint servicePack_;

        internal DotNetVersionInfo(string version, uint servicePack)
        {
            version_ = version;
            servicePack_ = servicePack;
        }

        internal string Version
        {
            get { return version_; }
        }

        internal uint ServicePack
        {
            get { return servicePack_; }
        }
    }
}
