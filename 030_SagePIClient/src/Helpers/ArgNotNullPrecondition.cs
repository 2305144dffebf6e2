/*
 * Throws ArgumentNullException, naming the given parameter, whenever the supplied condition is
 * false.
 */
using System;

namespace Sage.PI.Client.Helpers {
    internal class ArgNotNullPrecondition {
        public static void ThrowIfNull(bool predicate, string message) {
            if (!predicate) {
                throw new ArgumentNullException(message);
            }
        }
    }
}
