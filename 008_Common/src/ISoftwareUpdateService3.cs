using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTroPlatformInterfaces;
using System.Runtime.InteropServices;

/// \defgroup ISoftwareUpdateService3 ISoftwareUpdateService3
/// \ingroup SBD_Enterprise_SDKReference_Platform_API_ComponentsServices
/// 
/// \{
/// <summary>
/// Provides methods to support the installation and updating of SBD Client Software
/// </summary>
[ComVisible(true)]
[Guid("973C0FCF-CA5E-496E-A41F-63836DC90A3F")]
public interface ISoftwareUpdateService3 : ISoftwareUpdateService2
{
    /// <summary>
    /// New members go on a new interface with its own Guid rather than here, because COM clients
    /// bind to the method layout of this interface.
    /// </summary>
    void EnableFullAutoUpdates();
}
/// \}
