using CalbeTroPlatformInterfaces;
using CalbeTroCommon;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// This class defines the site where services are hosted. This is the object where every service
	/// will be given a reference to query and execute on every service provided.
	/// </summary>
	public class ServiceSite : ISBDServiceSite, ISBDServiceProvider
	{
		private string _strMessage;
		private ISBDService _oService;
		private ISBDServices _oServices;

		/// <summary>
		/// Constructor for the service site class.
		/// </summary>
		internal ServiceSite(ISBDService service, ISBDServices services) 
		{
			// Null arguments are logged but kept, so the site can still be built.
			if(service == null)
			{
				_strMessage = "service NULL in CalbeTro.Platform.DotNet.ServiceSite";
				DALRONOLogger.Log(LogLevel.LL_ERROR, _strMessage);
			}

			if(services == null)
			{
				_strMessage = "services NULL in CalbeTro.Platform.DotNet.ServiceSite";
				DALRONOLogger.Log(LogLevel.LL_ERROR, _strMessage);
			}

			_oService = service;
			_oServices = services;
		}

		/// <summary>
		/// Finds a service of the collection this site belongs to; null when it holds none.
		/// </summary>
		public ISBDService GetService(System.Guid Identifier)
		{
			object lIdentifier = Identifier;
			return _oServices == null ? null : _oServices.get_Item(ref lIdentifier);
		}

		public ISBDService Service
		{
			get
			{
				return _oService;
			}
			set
			{
				_oService = value;
			}
		}
	}
}
