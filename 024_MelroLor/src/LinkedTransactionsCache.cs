/*
 * Holds transaction payloads in a process-wide dictionary keyed by their id property until each is
 * fetched once. A later add with the same id replaces the earlier payload, and a get removes the
 * entry and returns null when it is absent.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;

namespace MelroLor
{
    internal class LinkedTransactionsCache
    {
        static string _idProperty = "id";

        static Dictionary<string, JObject> _cache = new Dictionary<string, JObject>();

        public static void AddLinkedTransaction(VerbDataContext context, JObject payload)
        {
            string id = payload.GetValue(_idProperty).ToString();

            _cache[id] = payload;
        }

        public static JObject GetLinkedTransaction(VerbDataContext context, string id)
        {
            JObject cachedLinkedTransaction = null;

            if (_cache.TryGetValue(id, out cachedLinkedTransaction))
            {
                _cache.Remove(id);
                return cachedLinkedTransaction;
            }

            return null;
        }
    }
}
