using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Sage.Expressions.Line50.InvoiceIntegration
{
	/// <summary>
	/// Configuration settings for the application
	/// </summary>
	public class Configuration
	{
		// Web server configuration
		Hashtable _servers = new Hashtable(2);
		int _timeout;
		string _mode; // string for located Invoice Payment server
		/// <summary>
		/// Added to the system directory path, so it keeps its leading backslash.
		/// </summary>
		const string _configFilePath = @"\Sage.PaymentInvoices.config"; // Constant for full path to config file
        const string _configEmbededPath = @"Sage.Expressions.Line50.InvoiceIntegration.Configuration.Sage.PaymentInvoices.config"; // Constant for name of embedded config resource

		/// <summary>
		/// Default Constructor. 
		/// </summary>
        /// <remarks>
        /// <para>Calls LoadValuesFromConfigurationXml.</para>
        /// </remarks>
		public Configuration()
		{
			LoadValuesFromConfigurationXml();
		}

		/// <summary>
		/// Retreive configuration settings from Configuration File
		/// </summary>
		/// <remarks>
		/// The configuration file is defined in CONSTANT _configFilePath and is looked for in the system directory. 
		/// If not found, the embedded configuration is used. If no timeout is set, a default of 60 is used.
		/// </remarks>
		internal void LoadValuesFromConfigurationXml()
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external entities and DTDs in the config file are not fetched.
			xmlDocument.XmlResolver = null;

			// Try logon config file if none use embedded file
			bool tryEmbed = true;
			string filePath = Environment.SystemDirectory + _configFilePath;
			if (File.Exists(filePath))
			{
				try
				{
					xmlDocument.Load(filePath); // Open config file
					tryEmbed = false;
				}
				catch
				{
					// A file that exists but does not load as XML falls back to the embedded copy
					// rather than failing.
					tryEmbed = true;
				}
			}
			if (tryEmbed)
			{
				Assembly resLoader = this.GetType().Assembly;
				// If there is no embedded resource either, the document stays empty, the mode
				// stays unset, and ServerInfo throws later.
				if (resLoader.GetManifestResourceNames().Contains(_configEmbededPath)) {
					using (StreamReader textStreamReader = new StreamReader(resLoader.GetManifestResourceStream(_configEmbededPath)))
					{
						try
						{
							xmlDocument.LoadXml(textStreamReader.ReadToEnd()); // Open embeded config txt
						}
						catch (XmlException e)
						{
							throw new ApplicationException("Invalid configuration", e);
						}
					}
				}
			}

			XmlElement xmlElement = xmlDocument.DocumentElement;
			if (xmlElement != null)
			{
				XmlAttributeCollection xac = xmlElement.Attributes;

				XmlAttribute attr = xac["mode"];
				if (attr != null)
				{
					_mode = attr.Value.ToLower();
				}

				attr = xac["timeout"];
				if (attr != null)
				{
					// Throws FormatException on a timeout value that is not an integer. There is
					// no fallback to 60 here.
					_timeout = int.Parse(attr.Value, CultureInfo.InvariantCulture);
				}
				else
				{
					_timeout = 60;
				}
				//loop around the XML elements and call the correct method
				foreach (XmlNode node in xmlElement.ChildNodes)
				{
					if (node.Name == "servers")
					{
						GetServers(node);
					}
				}
			}
		}

		protected void GetServers(XmlNode node)
		{
			if (node != null)
			{
				foreach (XmlNode xNode in node.ChildNodes)
				{
					switch (xNode.Name)
					{
						case "add":
							if (xNode.Attributes["name"] == null)
							{
								break;// node does not have a name defined so ignore it.
							}
							// Names are lower-cased so lookups by mode ignore case. Adding a name
							// twice throws, because Hashtable.Add rejects duplicate keys.
							_servers.Add(xNode.Attributes["name"].Value.ToLower(), new ServerInfo(xNode.Attributes));
							break;
						case "remove":
							if (xNode.Attributes["name"] == null)
							{
								break;//node does not have a name defined so ignore it.
							}
							_servers.Remove(xNode.Attributes["name"].Value.ToLower());
							break;
						case "clear":
							_servers.Clear();
							break;
					}
				}
			}
		}


		/// <summary>
		/// Get the server that was configured be config File
		/// </summary>
		public ServerInfo ServerInfo
		{
			get
			{
				// The mode attribute picks which named server entry applies. A missing mode or a
				// mode with no matching server throws rather than returning null.
				if (string.IsNullOrEmpty(_mode) || _mode == string.Empty)
				{
					throw new ApplicationException("Invalid configuration. No mode set.");
				}

				ServerInfo server = _servers.ContainsKey(_mode.ToLower()) ? _servers[_mode.ToLower()] as ServerInfo : null;

				if (server == null)
				{
					throw new ApplicationException("Invalid configuration");
				}

				return server;
			}
		}
	}

	/// <summary>
	/// Server information populated by configuration file.
	/// </summary>
	public class ServerInfo
	{
		internal string _sagePaymentInvoicesUrl = null;
		internal string _name = null;

		public ServerInfo()
		{
		}

		internal ServerInfo(XmlAttributeCollection attributes)
		{
			if (attributes != null)
			{
				// A missing attribute becomes an empty string, but a null collection leaves both
				// fields null.
				_sagePaymentInvoicesUrl = attributes["sagepaymentinvoicesurl"] != null ? attributes["sagepaymentinvoicesurl"].Value : string.Empty;
				_name = attributes["name"] != null ? attributes["name"].Value : string.Empty;
			}
		}

		public string SagePaymentInvoicesUrl
		{
			get { return _sagePaymentInvoicesUrl; }
		}

		public string Name
		{
			get { return _name; }
		}
	}
}
