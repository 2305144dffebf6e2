/*
 * Raised when a value from the server cannot be read as an enum; it carries the enum type's full
 * name and the raw value received.
 */
using System;

namespace Sage.PI.Client.Exceptions {
    public class EnumSerializationException : Exception {
        public string EnumTypeFullName { get; private set; }
        public string ValueFromServer { get; private set; }
        public EnumSerializationException(string message, string enumTypeFullName, string valueFromServer) : base(message) {
            EnumTypeFullName = enumTypeFullName;
            ValueFromServer = valueFromServer;
        }
    }
}
