/*
 * Keeps services in a hashtable keyed by each service's Identifier. Each added service gets a
 * ServiceSite that points back to this container, so one service can find another by Guid through
 * ServiceSite.GetService. Remove and Clear detach those sites.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// Default implementation of the services container for .NET Applications.
	/// </summary>
	[ProgId("DALRONO.14.Platform.DotNet.Services")]
	[Guid("0794E805-378B-4A51-A640-FE590C9F9330")]
	[ComVisible(true)]
	public class Services : ISBDServices
	{
		private Hashtable _oMap;
		
		/// <summary>
		/// Default constructor for the .NET Services Class.
		/// </summary>
		public Services()
		{
			_oMap = new Hashtable();
		}

		#region ISBDServices Implementation
		public ISBDService get_Item(ref Object Value)
		{
			// Returns null when no service is stored under the key.
			return (ISBDService)_oMap[Value];
		}

		public void Add(ISBDService Service)
		{
			// Hashtable.Add throws on a duplicate Identifier before the site is created, so the
			// rejected service is left without a site.
			_oMap.Add(Service.Identifier, Service);

			ServiceSite oServiceSite = new ServiceSite(Service, this);
			Service.Site = oServiceSite;
		}

		public void Remove(ISBDService Service)
		{
			_oMap.Remove(Service.Identifier);
		
			Service.Site = null;
		}

		public void Clear()
		{
            System.Collections.IEnumerator enumerator = _oMap.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ISBDService oService = (ISBDService)enumerator.Current;

                oService.Site = null;
            }

			_oMap.Clear();
		}

		public int Count
		{
			get
			{
				return _oMap.Count;
			}
		}
		#endregion
	}
}
