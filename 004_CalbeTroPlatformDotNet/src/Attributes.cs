/*
 * Name-to-value attribute bag exposed to COM and backed by a Hashtable. A name that is not present
 * reads as null instead of throwing, and Add keeps the first value stored under a name.
 */
using CalbeTroPlatformInterfaces;
using System.Runtime.InteropServices;
using System.Collections;

namespace CalbeTro.Platform.DotNet
{
    [ComVisible(true), Guid("341CFF62-18FE-497D-B354-28C05CD6A1A1"), ProgId("DALRONO.14.Platform.DotNet.Attributes")]
    public class Attributes : ISBDAttributes2
    {
        private Hashtable _oMap;

        public Attributes()
        {
            _oMap = new Hashtable();
        }

        #region ISBDAttributes Members

        public object this[string Name]
        {
            get 
            {
                // Returns null for an unknown name; Application.InvokeCommand relies on this to
                // tell commands without a handler method.
                return _oMap[Name];
            }
        }

        public int Count
        {
            get 
            { 
                return _oMap.Count; 
            }
        }

        public void Remove(string Name)
        {
            _oMap.Remove(Name);
        }

        public void Clear()
        {
            _oMap.Clear();
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate or null name and the exception is swallowed, so an
        /// existing value is kept; call Remove first to replace one.
        /// </summary>
        public void Add(string Name, ref object Value)
        {
            try
            {
                _oMap.Add(Name, Value);
            }
            catch (System.Exception)
            {

            }
        }

        public IEnumerator GetEnumerator()
        {
            return _oMap.GetEnumerator();
        }

        #endregion

        #region ISBDAttributes2 Members

        public string[] Keys
        {
            get
            {
                // create a new string array
                string[] names = new string[_oMap.Keys.Count];

                // copy the keys
                int index = 0;

                // Keys come out in the Hashtable's unspecified order, each turned into a string.
                foreach (object key in _oMap.Keys)
                {
                    names[index] = key.ToString();
                    index++;
                }

                return names;
            }
        }

        #endregion
    }
}
