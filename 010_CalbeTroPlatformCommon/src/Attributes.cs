/*
 * Holds string key/value data in two forms: a single Attribute pair with settable Key and Value,
 * and an Attributes dictionary that implements IAttributes. Unlike a plain Dictionary, reading a
 * missing key through the Attributes indexer gives an empty string instead of throwing. AddRange
 * copies every entry of another IAttributes into this one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalbeTro.Platform.Common
{
    [Serializable()]
    public class Attribute
    {
        private string _strKey = string.Empty;
        private string _strValue = string.Empty;

        public Attribute() { }

        public Attribute(string strKey, string strValue)
        {
            _strKey = strKey;
            _strValue = strValue;
        }

        public string Key
        {
            get { return _strKey; }
            set { _strKey = value; }
        }

        public string Value
        {
            get { return _strValue; }
            set { _strValue = value; }
        }
    }

    [Serializable()]
    public class Attributes : Dictionary<string, string>, IAttributes
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public Attributes() : base() { }

        /// <summary>
        /// Deserialization constructor; it hands the saved state to the Dictionary base.
        /// </summary>
        public Attributes(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Uses Add, so a key that is already present throws ArgumentException; any entries copied
        /// before that key stay in place.
        /// </summary>
        public void AddRange(IAttributes oAttributes)
        {
            foreach (KeyValuePair<string, string> item in oAttributes)
            {
                this.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Hides the base indexer and is read-only: a missing key yields an empty string, and a
        /// null key still throws from ContainsKey. Code that holds the object as a
        /// Dictionary&lt;string, string&gt; bypasses this and gets the throwing base indexer.
        /// </summary>
        public new string this[string strKey]
        {
            get
            {
                string strValue = string.Empty;
                if (this.ContainsKey(strKey))
                {
                    strValue = base[strKey];
                }
                return strValue;
            }
        }

        #region IAttributes Members

        /// <summary>
        /// The explicit interface members forward to the base so IAttributes callers reach
        /// Dictionary behaviour.
        /// </summary>
        bool IAttributes.ContainsValue(string Value)
        {
            return base.ContainsValue(Value);
        }

        Dictionary<string, string>.Enumerator IAttributes.GetEnumerator()
        {
            return base.GetEnumerator();
        }

        #endregion
    }
}
