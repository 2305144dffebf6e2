// Stand-in for the data-exchange framework's write model (Sage.Data.Exchange.Model, .Data): verb types, their
// implementations, the context a verb is applied in and the error it reports. Written from what 024 calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.Data.Exchange.Model
{
    public class NotificationMessage
    {
        public NotificationMessage(string message, string id = "")
        {
            Message = message;
            Id = id;
        }

        public string Message { get; private set; }
        public string Id { get; private set; }
        public override string ToString() => Message;
    }

    public class VerbExecutionException : Exception
    {
        public VerbExecutionException(NotificationMessage message, bool retry, Exception inner)
            : this(new[] { message }, retry, inner) { }

        public VerbExecutionException(IEnumerable<NotificationMessage> messages, bool retry, Exception inner)
            : base(string.Join("; ", messages.Select(m => m.Message)), inner)
        {
            NotificationMessages = messages.ToList();
            Retry = retry;
        }

        public List<NotificationMessage> NotificationMessages { get; private set; }
        public bool Retry { get; private set; }
    }

    public interface IVerbType
    {
        string Name { get; }
        void ApplyVerb(VerbDataContext context, string jsonObject);
    }

    public class VerbDataContext
    {
        public VerbDataContext(IVerbType verbType, IDataset dataset)
        {
            VerbType = verbType as VerbType;
            Dataset = dataset;
        }

        public VerbType VerbType { get; private set; }
        public IDataset Dataset { get; private set; }
        public object LastCreatedId { get; set; }
    }

    public abstract class VerbType : IVerbType
    {
        public IDataSyncAppService Adapter { get; set; }
        public string Name { get; set; }
        public void ApplyVerb(VerbDataContext context, string jsonObject) => OnApplyVerb(context, jsonObject);
        protected abstract void OnApplyVerb(VerbDataContext context, string jsonObject);
    }
}

namespace Sage.Data.Exchange.Data
{
    using Sage.Data.Exchange.Model;

    public abstract class VerbImplementation
    {
        public void ApplyVerb(VerbDataContext context, string jsonObject) => OnApplyVerb(context, jsonObject);
        protected abstract void OnApplyVerb(VerbDataContext context, string jsonObject);
    }
}
