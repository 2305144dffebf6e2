// The declarations of the GalvoMex type library that the other files name but neither holds: the coclass
// interfaces (each under the IID of its coclass's default interface), the error and record types, and
// the event providers' Finalize cleanup.
namespace GalvoMex
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    [ComImport, Guid("4848EDC6-3C08-4871-B030-DD4F2F33384B"), CoClass(typeof(CCSVDataSourceClass))]
    public interface CCSVDataSource : IDataSource, IDataSourceEvents_Event { }

    [ComImport, Guid("0DD9CFFB-6D9D-4BB6-9493-72DAC540CD91"), CoClass(typeof(CErrorsClass))]
    public interface CErrors : IErrors { }

    [ComImport, Guid("E52A7E8D-CD01-48F6-8002-D2177A42A2AF"), CoClass(typeof(CFieldClass))]
    public interface CField : IField { }

    [ComImport, Guid("4D0AC01D-4219-4B45-8F67-64AE3E646D9F"), CoClass(typeof(CFieldErrorsClass))]
    public interface CFieldErrors : IFieldErrors { }

    [ComImport, Guid("F4EB8107-6971-4B68-BB18-DD613BDE2C3D"), CoClass(typeof(CFieldsClass))]
    public interface CFields : IFields { }

    [ComImport, Guid("FBF3F1ED-05ED-4638-8DA7-CB968F6F2E12"), CoClass(typeof(CImportEngineClass))]
    public interface CImportEngine : IImportEngine, _IImportEngineEvents_Event { }

    [ComImport, Guid("EDFEAC3A-3402-4AF7-BFD2-60342661CDBD"), CoClass(typeof(CRecordsClass))]
    public interface CRecords : IRecords { }

    [ComImport, Guid("81A5F9DA-5D13-407C-8CFF-2FD1D7C60671"), CoClass(typeof(CTransformationClass))]
    public interface CTransformation : ITransformation2 { }

    /// <summary>An error the engine, a source or a sink reports; its members and IID are not in the files.</summary>
    public interface IError { }

    /// <summary>One record read from a source and written to a sink; its members and IID are not in the files.</summary>
    public interface CRecord { }

    // Dispose's cleanup: unadvise every sink and release the connection point, errors ignored.
    internal sealed partial class _IImportEngineEvents_EventProvider
    {
        private void Finalize() { EventProviders.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, s => ((_IImportEngineEvents_SinkHelper)s).m_dwCookie); }
    }

    internal sealed partial class IDataSourceEvents_EventProvider
    {
        private void Finalize() { EventProviders.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, s => ((IDataSourceEvents_SinkHelper)s).m_dwCookie); }
    }

    internal static class EventProviders
    {
        internal static void Release(object provider, ref IConnectionPoint connectionPoint, ArrayList sinks, Func<object, int> cookie)
        {
            Monitor.Enter(provider);
            try
            {
                if (connectionPoint == null)
                    return;
                foreach (object sink in sinks)
                    connectionPoint.Unadvise(cookie(sink));
                Marshal.ReleaseComObject(connectionPoint);
                connectionPoint = null;
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(provider);
            }
        }
    }
}
