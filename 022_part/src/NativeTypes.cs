// Native types of the mixed-mode DLL (OfficeAdapterLib) whose <Module> class 022 is part of, declared only by the
// size the code implies (offsets it reads, strides it steps, sizes it frees), 32-bit MSVC layout: a pointer
// and a GCHandle are 4 bytes, a std::string 24, a std::vector 12. Plus the C++ module-support types.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using static System.Runtime.InteropServices.LayoutKind;

[StructLayout(Sequential, Size = 8)] struct __std_exception_data { }
[StructLayout(Sequential, Size = 16)] struct _s__ThrowInfo { }
[StructLayout(Sequential, Size = 16)] struct _GUID { }
[StructLayout(Sequential, Size = 8)] struct _EXCEPTION_POINTERS { }
[StructLayout(Sequential, Size = 4)] struct av { }   // gcroot<MelroLor::Launcher::Auth^>
[StructLayout(Sequential, Size = 4)] struct bs { }   // gcroot<MelroLor::Launcher::Launcher^>
[StructLayout(Sequential, Size = 4)] struct bu { }   // gcroot<String^>
enum __scrt_native_startup_state { __scrt_uninitialized, __scrt_initializing, __scrt_initialized }

namespace std
{
    struct aa { }                                              // move tag
    [StructLayout(Sequential, Size = 4)] struct ab { }        // vector<Error> iterator
    [StructLayout(Sequential, Size = 24)] struct ad { }       // string
    [StructLayout(Sequential, Size = 12)] struct ae { }       // vector<Error>
    [StructLayout(Sequential, Size = 4)] struct af { }
    [StructLayout(Sequential, Size = 24)] struct ag { [StructLayout(Sequential, Size = 16)] internal struct _Bxty { } }
    [StructLayout(Sequential, Size = 4)] struct aw { }        // unique_ptr<Auth::AuthImpl>
    [StructLayout(Sequential, Size = 12)] struct ax { }       // vector<Backup::BackupStatus>
    [StructLayout(Sequential, Size = 12)] struct ay { }       // vector<FileUploadItem>
    [StructLayout(Sequential, Size = 12)] struct az { }       // vector<AccountsOfficeAdapterConfig::DataSource>
    [StructLayout(Sequential, Size = 12)] struct ba { }       // vector of entries
    [StructLayout(Sequential, Size = 4)] struct bt { }        // unique_ptr<Launcher::LauncherImpl>
}

namespace msclr.interop.details
{
    [StructLayout(Sequential, Size = 4)] struct ar { }        // context buffer: its pointer
}

namespace OfficeAdapterLib
{
    [StructLayout(Sequential, Size = 24)] struct Exception { }   // vtable, exception data, vector<Error> at +12
    [StructLayout(Sequential, Size = 76)] struct Error { }       // int, 3 strings
    [StructLayout(Sequential, Size = 1)] struct ApplicationDataParser { }
    [StructLayout(Sequential, Size = 172)] struct FileUploadItem
    {
        [StructLayout(Sequential, Size = 96)] internal struct ArtefactResourceSpecification { }   // 4 strings
    }
    [StructLayout(Sequential, Size = 4)] struct Auth { [StructLayout(Sequential, Size = 4)] internal struct AuthImpl { } }
    [StructLayout(Sequential, Size = 4)] struct Launcher { [StructLayout(Sequential, Size = 4)] internal struct LauncherImpl { } }
}

namespace OfficeAdapterLib.Backup
{
    [StructLayout(Sequential, Size = 60)] struct BackupStatus { }
}

namespace OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig
{
    [StructLayout(Sequential, Size = 244)] struct DataSource { }   // 9 strings, a bool, 2 vectors
}

namespace OfficeAdapterLib.ConnectivityAdapters
{
    [StructLayout(Sequential, Size = 72)] struct GraphExcelAPIAdapterConfig { }   // strings at +24 (tenant), +48 (token cache)
}

namespace b
{
    internal enum Progress { NotStarted, Started, Finished }

    [StructLayout(Sequential, Size = 4)] internal struct LanguageSupport { }   // gcroot<String^>: the failure message

    internal class ThisModule { }

    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public System.Exception NestedException { get; }

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }

    /// <summary>The module's unload handlers, run (last added first) when the domain unloads or the process
    /// exits (a copy of 040's ModuleSupport.ModuleUninitializer, which is internal to 040).</summary>
    internal class ModuleUninitializer : Stack
    {
        private static readonly object Lock = new object();
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private ModuleUninitializer()
        {
            EventHandler handler = SingletonDomainUnload;
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (Lock) Push(handler);
        }

        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            lock (Lock)
            {
                foreach (EventHandler handler in this) handler(source, arguments);
            }
        }
    }
}

namespace OfficeAdapterLib.Internal
{
    /// <summary>Lets the data-exchange assemblies (engine, adapters, connectivity adapters) load from the
    /// folders they are installed in, through Module1.ResolveAssembly; hooked once per domain.</summary>
    internal static class SageDataExchangeAssemblyResolver
    {
        private static int _hooked;

        internal static void ResolveAssemblies()
        {
            if (Interlocked.Exchange(ref _hooked, 1) == 0)
                AppDomain.CurrentDomain.AssemblyResolve += Module1.ResolveAssembly;
        }
    }
}
