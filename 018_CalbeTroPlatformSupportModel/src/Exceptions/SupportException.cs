/*
 * Wraps errors from the support infrastructure. When it holds an inner exception, Message and
 * ToString report that inner exception's type and text instead of its own.
 */
namespace CalbeTro.Platform.Support.Model.Exceptions
{
    using System;

    [Serializable]
    public class SupportException : Exception
    {
        public SupportException() {}

        /// <summary>
        /// A null inner is replaced by a plain Exception, so this constructor always yields a
        /// non-null InnerException and therefore the wrapped Message format.
        /// </summary>
        public SupportException(Exception inner) : base(String.Empty, inner ?? new Exception()) {}

        public SupportException(string message) : base(message) {}

        public override string Message
        {
            get
            {
                var inner = InnerException;
                if (inner == null)
                {
                    // Only the parameterless and message constructors reach this branch.
                    return base.Message;
                }
                return String.Format("An exception of type {0} has been thrown in the Support Infrastructure\n Details: {1}",
                                     inner.GetType(), inner.Message);
            }
        }

        public override string ToString()
        {
            var inner = InnerException;
            if (inner == null)
            {
                return base.ToString();
            }
            // Uses the inner exception's full ToString, including its stack trace, not just its
            // message.
            return String.Format("SupportException wrapping: {0}", inner);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
