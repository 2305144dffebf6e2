using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common.Classes
{
    /// <summary>
    ///   The is a dummy placeholder needed to force COM exports for other classes and interfaces.
    /// </summary>
    [ComVisible(true)]
    [Guid("F760CE28-F1A0-4B84-B4F4-09D594E41D22")]
    [ProgId("SBD.14.Platform.Installation.SoftwareUpdates.Dummy")]
    public class Dummy
    {
        /// <summary>
        ///   Default constructor
        /// </summary>
        public Dummy()
        {
        }
    }
}
