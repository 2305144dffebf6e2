using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTroPlatformInterfaces;
using System.Runtime.InteropServices;

/// \defgroup ISoftwareUpdateService4 ISoftwareUpdateService4
/// \ingroup SBD_Enterprise_SDKReference_Platform_API_ComponentsServices
/// 
/// \{
/// <summary>
/// Provides methods to support the installation and updating of SBD Client Software
/// </summary>
[ComVisible(true)]
[Guid("465E1881-683A-48E5-8B6B-CECAA115BBBB")]
public interface ISoftwareUpdateService4 : ISoftwareUpdateService3
{
    /// <summary>
    /// Added as a new interface deriving from ISoftwareUpdateService3, so clients built against the
    /// earlier interfaces keep their layout.
    /// </summary>
    void DoReviewSoftwareUpdates();
}
/// \}
