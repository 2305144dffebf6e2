/*
 * Exception raised when no mobile configuration add-in can be produced; its Message is fixed in
 * the constructor from the type argument.
 */
using System;

namespace CalbeTro.Platform.SharedData.Mobile
{
    public sealed class MobileConfigAddInTypeException : Exception
    {
        private readonly string _msg;

        public override string Message
        {
            get
            {
                return _msg;
            }
        }

        /// <summary>
        /// A null type gives the generic "could not be resolved" text; otherwise the message names
        /// the type's full name. The loader passes null.
        /// </summary>
        public MobileConfigAddInTypeException(Type addInType)
        {
            if (addInType == null)
            {
                _msg = "Mobile Add In Type could not be resolved";
            }
            else
            {
                _msg = string.Format("Type {0} could not be converted to ISBDConfigAddIn", addInType.FullName);
            }

        }

    }
}
