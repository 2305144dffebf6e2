/*
 * Exception the gatherers throw when a value cannot be obtained. GetXML records its type and
 * message in retrieval-error.
 */
using System;

namespace CalbeTro.Platform.Support.DataProvider
{
    public class DataRetrievalException : ApplicationException
    {
        public DataRetrievalException(string message) : base(message)
        {
        }

        public DataRetrievalException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
