// The rest of 022's <Module> class that the fragment calls: the native functions and fields of the DLL's native
// half and its CRT start-up (declared as the fragment declares its others; no body here, so calling one under
// Mono throws), and ToManagedFileUploadItem, which turns a native FileUploadItem into the framework's.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using static System.Runtime.CompilerServices.MethodImplOptions;

internal partial class Module1
{
    internal static bool dk;
    internal static bool ds;
    internal static bool dp;
    internal static bool di;
    internal static int dl;
    internal static unsafe delegate*<void>* __onexitbegin_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    internal static uint __exit_list_size;
    internal static uint __scrt_native_dllmain_reason;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    /// <summary>
    /// A native FileUploadItem (172 bytes) as the framework's: the artefact's type, link type and link id are
    /// the specification's first three strings, the item's id and file path the two strings after it (+96,
    /// +120). Strings follow the inline-or-heap rule of ToManagedConfig.
    /// </summary>
    internal static unsafe Sage.Data.Exchange.Model.FileUploadItem ToManagedFileUploadItem(OfficeAdapterLib.FileUploadItem* item)
    {
        return new Sage.Data.Exchange.Model.FileUploadItem
        {
            ResourceSpecification = new Sage.Data.Exchange.Model.ArtefactResourceSpecification
            {
                Type = ToManagedString((std.ad*)item),
                LinkType = ToManagedString((std.ad*)((byte*)item + 24)),
                LinkId = ToManagedString((std.ad*)((byte*)item + 48)),
            },
            Id = ToManagedString((std.ad*)((byte*)item + 96)),
            FilePath = ToManagedString((std.ad*)((byte*)item + 120)),
        };
    }

    internal static unsafe string ToManagedString(std.ad* text)
    {
        // If the 32-bit value at +20 is 16 or more, the text lives at the address held in the
        // first four bytes; otherwise it starts inline at byte 0. The address is read as 4 bytes,
        // so this holds only in a 32-bit process. The text is read up to its first zero byte.
        return new string(*(uint*)((byte*)text + 20) >= 16u ? (sbyte*)(*(int*)text) : (sbyte*)text);
    }

    /// <summary>
    /// PreserveSig returns each native result as declared, with no HRESULT turned into an
    /// exception.
    /// </summary>
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe std.ad* fj(std.ad* t, std.ad* right, uint offset, uint count);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void fh(std.ad* t, [MarshalAs(UnmanagedType.U1)] bool built, uint newSize);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void ht(std.ax* vector, uint count);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void hv(std.az* vector, uint count);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void ip(std.ae* vector, uint count);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void hi(OfficeAdapterLib.Backup.BackupStatus* t, OfficeAdapterLib.Backup.BackupStatus* value);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void hc(OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource* t, OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource* value);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void nj(OfficeAdapterLib.Error* t, OfficeAdapterLib.Error* value);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void em(OfficeAdapterLib.Error* t, OfficeAdapterLib.Error* value);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void hj(OfficeAdapterLib.Backup.BackupStatus* t);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void hd(OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource* t);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void et(OfficeAdapterLib.Error* t);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe std.ae* ev(std.ae* t, std.ae* right);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void hw(std.ba* t);
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern unsafe void lq(b.LanguageSupport* t);
    /// <summary>
    /// U1 marshals the native return as a single byte, nonzero meaning true.
    /// </summary>
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] [return: MarshalAs(UnmanagedType.U1)] internal static extern bool ky();
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] [return: MarshalAs(UnmanagedType.U1)] internal static extern bool kz();
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void lc();
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void lt();
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void _app_exit_callback();
    [MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void _exit_callback();

    // The module's lock object, kept in a GCHandle (lockHandle): set, read, released.
    internal static unsafe void AllocLockHandle(object value)
    {
        // A normal handle keeps value alive until freed. Calling this again before FreeLockHandle
        // replaces the pointer, and FreeLockHandle then frees only the newer handle.
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static unsafe object GetLockObject()
    {
        // Null before AllocLockHandle and after FreeLockHandle.
        return lockHandle == null ? null : GCHandle.FromIntPtr(new System.IntPtr(lockHandle)).Target;
    }

    internal static unsafe void FreeLockHandle()
    {
        if (lockHandle != null)
        {
            GCHandle.FromIntPtr(new System.IntPtr(lockHandle)).Free();
            // Cleared so a second FreeLockHandle does nothing instead of freeing a handle twice,
            // which throws.
            lockHandle = null;
        }
    }
}
