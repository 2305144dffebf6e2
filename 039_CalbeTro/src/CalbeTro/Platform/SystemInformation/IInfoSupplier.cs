/*
 * Contract for objects that expose their information as a dictionary, a list, text and XML.
 */
namespace CalbeTro.Platform.SystemInformation {
	using System.Collections.Generic;

	public interface IInfoSupplier {
		Dictionary<string, string> ToDictionary();
		List<string> ToList();
		new string ToString();
		string ToXML();
		string Name { get; }
	}
}
