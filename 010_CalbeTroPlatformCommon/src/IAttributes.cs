/*
 * Defines a string-to-string attribute collection whose members mirror Dictionary, so Attributes
 * meets it mostly with inherited members.
 */
using System.Collections.Generic;
using System.Linq;

namespace CalbeTro.Platform.Common
{
    public interface IAttributes
    {
        Dictionary<string, string>.Enumerator GetEnumerator();

        /// <summary>
        /// Read-only here; writes go through Add.
        /// </summary>
        string this[string strKey] { get; }

        void Add(string Key, string Value);

        void AddRange(IAttributes Attributes);

        /// <summary>
        /// Removes all keys and values from the Dictionary
        /// </summary>
        void Clear();

        bool ContainsKey(string Key);

        bool ContainsValue(string Value);

        int Count { get; }

        bool Equals(object Obj);

        bool Remove(string Key);
    }
}
