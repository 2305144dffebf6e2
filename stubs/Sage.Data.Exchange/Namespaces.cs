// Stand-in for the data-exchange framework: the namespaces the adapters import that hold nothing else the
// adapters use here.
namespace Sage.Data.Exchange.Common { /// <summary>The framework's product name.</summary>
    public static class FrameworkInfo { public const string Name = "Data Exchange"; } }
namespace Sage.Data.Exchange.Common.FileLocking { /// <summary>How a queued file is locked while uploading.</summary>
    public enum FileLockMode { None, Exclusive } }
namespace Sage.Data.Exchange.Worker { /// <summary>The state of a worker job.</summary>
    public enum WorkerState { Idle, Running } }
namespace Sage.Data.Exchange.Serialization { /// <summary>How rows are written out.</summary>
    public enum RowFormat { Json } }
namespace Sage.Data.Exchange.DataProvider { /// <summary>The kind of a data provider.</summary>
    public enum DataProviderKind { Odbc, Coded } }
