using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MelroLor
{
    /// <summary>
    /// Process-wide static map, not thread-safe, from payload id to account code; entries are
    /// removed on first lookup.
    /// </summary>
    class LinkIdCache
    {
        private static string _idProperty = "id";
        private static string _accountsIdProperty = "code";
        
        //This cache is for turning ios new customer ids into their equivelent new ids
        //ids assigned to customers are 6-10 character strings consisting of Uppercase Chars, Numbers and _
        //Accounts accepts 40 char account refs and this is considered 'Sage-Id' space
        //we need to make these qequivelent - IDs here will be the string equiv of a guid
        static Dictionary<string, string> _cache = new Dictionary<string, string>();

        public static void AddNewId(JObject payload)
        {
            string id = payload.GetValue(_idProperty).ToString();
            string accountsId = payload.GetValue(_accountsIdProperty).ToString();

            // A repeated id overwrites the earlier code.
            _cache[id] = accountsId;
        }

        public static string GetCachedIdFromLinkId(string linkId)
        {
            string cachedAccountsId;

            if(_cache.TryGetValue(linkId, out cachedAccountsId))
            {
                //dont leave 'live' ids in io - except transaction payload which will do it explicitly
                _cache.Remove(linkId);
                // Returned upper-cased, so callers see the account ref in upper case whatever case
                // was stored.
                return cachedAccountsId.ToUpper();
            }

            return null;
        }
    }
}
