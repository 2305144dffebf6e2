// Stand-in for the vendor's SData syndication model (Sage.Common.Syndication, absent): the entries of the
// SData endpoint registry (/sdata/$system/registry/-/endpoints) as an Atom feed whose entries carry an
// sdata:payload <endpoint> element (endpointType, applicationName, contractName, dataSetName, url,
// isBrowsable, description).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sage.Common.Syndication
{
    public enum EndPointType
    {
        None,
        Contract,
        Application,
        DataSet
    }

    public class EndPointEntry
    {
        public static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        public static readonly XNamespace SData = "http://schemas.sage.com/sdata/2008/1";

        public EndPointType EndPointType { get; set; }
        public string ApplicationName { get; set; }
        public string ContractName { get; set; }
        public string DataSetName { get; set; }
        public string Url { get; set; }
        public bool IsBrowsable { get; set; }
        public string Description { get; set; }

        public static EndPointEntry FromXml(XElement entry)
        {
            XElement endpoint = entry.Descendants(SData + "endpoint").First();
            Func<string, string> value = name => (string)endpoint.Element(SData + name) ?? string.Empty;
            EndPointType type;
            Enum.TryParse(value("endpointType"), true, out type);
            return new EndPointEntry
            {
                EndPointType = type,
                ApplicationName = value("applicationName"),
                ContractName = value("contractName"),
                DataSetName = value("dataSetName"),
                Url = value("url"),
                IsBrowsable = value("isBrowsable") == "true",
                Description = value("description"),
            };
        }

        public XElement ToXml()
        {
            return new XElement(Atom + "entry",
                new XElement(Atom + "id", Url),
                new XElement(Atom + "title", Description),
                new XElement(SData + "payload",
                    new XElement(SData + "endpoint",
                        new XElement(SData + "endpointType", EndPointType.ToString().ToLowerInvariant()),
                        new XElement(SData + "applicationName", ApplicationName),
                        new XElement(SData + "contractName", ContractName),
                        new XElement(SData + "dataSetName", DataSetName),
                        new XElement(SData + "url", Url),
                        new XElement(SData + "isBrowsable", IsBrowsable ? "true" : "false"),
                        new XElement(SData + "description", Description))));
        }
    }

    public class EndPointFeed
    {
        public EndPointFeed() { Entries = new List<EndPointEntry>(); }

        public List<EndPointEntry> Entries { get; private set; }

        public static EndPointFeed Load(Stream stream)
        {
            EndPointFeed feed = new EndPointFeed();
            foreach (XElement entry in XDocument.Load(stream).Root.Elements(EndPointEntry.Atom + "entry"))
                feed.Entries.Add(EndPointEntry.FromXml(entry));
            return feed;
        }

        public XDocument ToXml()
        {
            return new XDocument(new XElement(EndPointEntry.Atom + "feed",
                new XAttribute(XNamespace.Xmlns + "sdata", EndPointEntry.SData),
                new XElement(EndPointEntry.Atom + "title", "endpoints"),
                Entries.Select(e => e.ToXml())));
        }
    }
}

// Namespaces of the vendor's SData libraries that the dialogs import without using a type of them.
namespace Sage.SData { internal static class Namespace { } }
namespace Sage.Utilities { internal static class Namespace { } }
namespace Sage.Integration.Server.Model { internal static class Namespace { } }
