/*
 * Builds a query string from a dictionary and adds an entry only when a test on its value passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.PI.Client.Extensions {
    internal static class DictionaryExtensions {
        public static string BuildQueryString(this Dictionary<string, string> queryParams) {
            if (queryParams == null) {
                return string.Empty;
            }
            // Pairs with a null or empty key are dropped and values are joined as given: {a:1,
            // b:2} gives a=1&b=2 with no leading question mark.
            return string.Join("&", queryParams.Where(x => !string.IsNullOrEmpty(x.Key)).Select(p => $"{p.Key}={p.Value}"));
        }

        public static Dictionary<TKey, TValue> AddIfPredicate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value, Func<TValue, bool> predicate) {
            if (predicate(value)) {
                // Add throws on a duplicate key; the same dictionary is returned so calls can
                // chain.
                dictionary.Add(key, value);
            }

            return dictionary;
        }
    }
}
