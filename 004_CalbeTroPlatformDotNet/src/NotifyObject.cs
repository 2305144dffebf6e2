/*
 * Base class for objects that report property changes to registered sinks. The sink list is
 * created on the first Add and set back to null when the last sink is removed, so
 * OnPropertyChanged costs nothing while no one is listening. When sinks exist, it looks through
 * the object's interfaces for a property with the given name that carries a DispId and sends that
 * id to each sink in a NotifyDetails. If no match is found, the id is 0.
 */
using CalbeTroPlatformInterfaces;
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.DotNet
{
    [ComVisible(true), Guid("4B542CBC-F1AE-47B6-976A-DEB039484259"), ProgId("DALRONO.14.Platform.DotNet.NotifyObject")]
    public class NotifyObject : ISBDSupportsPropertyNotify
    {
        /// <summary>
        /// Null whenever there are no sinks; OnPropertyChanged tests this before doing any
        /// reflection.
        /// </summary>
        private ArrayList _oNotifySinks;

        public NotifyObject()
        {
        }

        protected void OnPropertyChanged(string name, object value)
        {
            // only raise the notification if there are sinks
            if (_oNotifySinks != null)
            {
                // attempt to determine the dispatch ID for the interface
                int id = 0;

                // The first interface that has a matching property with a DispIdAttribute wins;
                // GetInterfaces has no defined order, so if two interfaces declare the same name
                // with different DispIds, either one may be used.
                foreach (Type type in this.GetType().GetInterfaces())
                {
                    // get the property
                    PropertyInfo property = type.GetProperty(name);

                    if (property != null)
                    {
                        // get the custom attribute
                        System.Runtime.InteropServices.DispIdAttribute attribute = (DispIdAttribute)System.Attribute.GetCustomAttribute(property, typeof(System.Runtime.InteropServices.DispIdAttribute));

                        if (attribute != null)
                        {
                            // successful, set the identifier to an appropriate value
                            id = attribute.Value;
                            break;
                        }
                    }
                }

                // raise the event
                ISBDPropertyNotifyDetails details = new NotifyDetails(id);

                // The loop runs over a copy of the list, so a sink may call Add or Remove during it.
                foreach (ISBDPropertyNotify notify in this._oNotifySinks.ToArray())
                {
                    notify.OnPropertyChanged(this, details);
                }
            }
        }

        #region ISBDSupportsPropertyNotify Members

        public void Remove(ISBDPropertyNotify Notify)
        {
            if (_oNotifySinks != null)
            {
                // ArrayList.Remove removes only the first match; Add accepts duplicates, so a sink
                // added twice is notified twice and has to be removed twice.
                _oNotifySinks.Remove(Notify);

                if (_oNotifySinks.Count == 0)
                {
                    // Dropping the empty list brings back the cheap null check in
                    // OnPropertyChanged.
                    _oNotifySinks = null;
                }
            }

        }

        public void Add(ISBDPropertyNotify Notify)
        {
            if (_oNotifySinks == null)
            {
                _oNotifySinks = new ArrayList();
            }

            _oNotifySinks.Add(Notify);
        }

        #endregion

        /// <summary>
        /// Carries only the dispatch id; item lookup always returns null and Parent always reports
        /// no source.
        /// </summary>
        class NotifyDetails : ISBDPropertyNotifyDetails
        {
            private int _iIdentifier;

            public NotifyDetails(int id)
            {
                this._iIdentifier = id;
            }
            #region ISBDPropertyNotifyDetails Members

            public object get_Item(string Name)
            {
            	return null;
            }

            public int Identifier
            {
            	get 
                { 
                    return _iIdentifier; 
                }
            }

            public void Parent(out object Source, out ISBDPropertyNotifyDetails Details)
            {
                Source = null;
                Details = null;
            }

            #endregion
        }
    }
}
