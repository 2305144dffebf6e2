// Stand-in for the data-exchange framework's file-sync model (Sage.Data.Exchange.Model, .Engine): the local queue of
// files waiting for upload, its query and results, and the artefact description of a file. Written from
// what 024 calls.
using System.Collections.Generic;
using System.Linq;

namespace Sage.Data.Exchange.Model
{
    public class ArtefactResourceSpecification
    {
        public string Type { get; set; }
        public string LinkType { get; set; }
        public string LinkId { get; set; }
    }

    public interface IFileUploadItem
    {
        string Id { get; }
        string FilePath { get; }
        object ResourceSpecification { get; }
    }

    public class FileUploadItem : IFileUploadItem
    {
        public string Id { get; set; }
        public string FilePath { get; set; }
        public object ResourceSpecification { get; set; }
    }

    /// <summary>Builds the address an uploaded artefact can be found at (served by the engine).</summary>
    public interface IFileResourceService
    {
        string BuildArtefactUrl(IDataset dataset, ArtefactResourceSpecification specification);
    }

    public interface IFileStorage
    {
        string Id { get; }
        void Add(FileUploadItem item);
    }

    public interface IFileQueryResult
    {
        IFileUploadItem FileUploadItem { get; }
        void OnUploadComplete();
    }

    public interface IFileQuery
    {
        IEnumerable<IFileQueryResult> Run(DataContext context);
    }

    public interface IFileAppService
    {
        string Id { get; }
        string Name { get; }
        string Description { get; }
        IEnumerable<IDataset> GetDatasets();
        IEnumerable<IFileStorage> GetFileStorage();
    }

    /// <summary>The base of an adapter's file service: the storage of files to upload, per dataset.</summary>
    public abstract class FileAppService : IFileAppService
    {
        public string Id => OnGetId();
        public string Name => OnGetName();
        public string Description => OnGetDescription();
        public void Initialise(AppAdapter appAdapter) { }
        public void Uninitialise() { }
        public IEnumerable<IDataset> GetDatasets() => OnGetDatasets();
        public IEnumerable<IFileStorage> GetFileStorage() => OnGetFileStorage();

        protected abstract string OnGetId();
        protected abstract string OnGetName();
        protected virtual string OnGetDescription() => string.Empty;
        protected virtual IEnumerable<IDataset> OnGetDatasets() => Enumerable.Empty<IDataset>();
        protected abstract IEnumerable<IFileStorage> OnGetFileStorage();
    }
}

namespace Sage.Data.Exchange.Engine
{
    using Sage.Data.Exchange.Model;

    public interface ILocalFileQueue : IFileStorage
    {
        IList<FileUploadItem> Items { get; }
        IFileStorage GetFileStorage();
        IFileQuery GetFileQuery();
    }

    /// <summary>The files an adapter has queued for upload, in the order they came.</summary>
    public class LocalFileQueue : ILocalFileQueue
    {
        // One queue per adapter id, whichever instance holds it: the file service queues, the sync uploads.
        private static readonly Dictionary<string, IList<FileUploadItem>> _queues = new Dictionary<string, IList<FileUploadItem>>();

        public LocalFileQueue(string appAdapterId)
        {
            Id = appAdapterId;
            lock (_queues)
            {
                if (!_queues.TryGetValue(appAdapterId, out var items)) _queues[appAdapterId] = items = new List<FileUploadItem>();
                Items = items;
            }
        }

        public string Id { get; private set; }
        public IList<FileUploadItem> Items { get; }
        public void Add(FileUploadItem item) => Items.Add(item);
        public IFileStorage GetFileStorage() => this;
        public IFileQuery GetFileQuery() => OnGetFileQuery();
        protected virtual IFileQuery OnGetFileQuery() => new LocalFileQueueQuery(this);
    }

    public class LocalFileQueueQuery : IFileQuery
    {
        public LocalFileQueueQuery(ILocalFileQueue localFileQueue)
        {
            LocalFileQueue = localFileQueue;
        }

        public ILocalFileQueue LocalFileQueue { get; private set; }
        public IEnumerable<IFileQueryResult> Run(DataContext context) => OnRun(context);

        protected virtual IEnumerable<IFileQueryResult> OnRun(DataContext context)
            => LocalFileQueue.Items.ToList().Select(i => (IFileQueryResult)new LocalFileQueueQueryResult(LocalFileQueue, context, i)).ToList();
    }

    /// <summary>One queued file; once uploaded it leaves the queue.</summary>
    public class LocalFileQueueQueryResult : IFileQueryResult
    {
        public LocalFileQueueQueryResult(ILocalFileQueue localFileQueue, DataContext context, FileUploadItem fileUploadItem)
        {
            LocalFileQueue = localFileQueue;
            Context = context;
            FileUploadItem = fileUploadItem;
        }

        public ILocalFileQueue LocalFileQueue { get; private set; }
        public DataContext Context { get; private set; }
        public IFileUploadItem FileUploadItem { get; private set; }

        public virtual void OnUploadComplete() => LocalFileQueue.Items.Remove((FileUploadItem)FileUploadItem);
    }
}
