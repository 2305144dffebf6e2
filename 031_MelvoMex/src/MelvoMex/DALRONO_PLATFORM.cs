#pragma warning disable 1591

using System;

namespace MelvoMex
{
    /// <summary>
    /// Each number appears as int and as string, and the pairs must change together.
    /// </summary>
    public static class DALRONO_PLATFORM
    {
        public const int MAJOR_VERSION = 14;

        public const String MAJOR_VERSION_STR = "14";

        public const String MINOR_VERSION_STR = "0";

        public const int MINOR_VERSION = 0;

        public const String BUILD_NUMBER_STR = "62";

        public const int BUILD_NUMBER = 62;

        public const String REVISION_NUMBER_STR = "0";

        public const int REVISION_NUMBER = 0;

        public const String COMPLETE_VERSION_STR = "14.0.62.0";

        /// <summary>
        /// Keeps build and revision at zero, unlike the complete version string.
        /// </summary>
        public const String ASSEMBLY_VERSION_STR = "14.0.0.0";
    }
}
#pragma warning restore 1591
