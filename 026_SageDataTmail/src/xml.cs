using System;

using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.IO;

using Sage.Data.Tmail;

namespace Sage.Data.Tmail
{
    /// <summary>
    /// Summary description for XML.
    /// </summary>
    public sealed class XML
    {
        #region Class Data

        private Object m_XMLObject;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for XML
        /// </summary>
        public XML(object Obj)
        {
			m_XMLObject = Obj;
		}

        #endregion

        #region Class Methods

        /// <summary>
        /// ToString
        /// </summary>
        public override sealed string ToString()
        {
            // The stored object must be a byte array of UTF-16 little-endian text, or the cast
            // throws.
            byte [] buffer = (byte[])m_XMLObject;
            // Drops the first character, which is taken to be the byte-order mark; an empty buffer
            // makes Substring throw.
            return System.Text.Encoding.Unicode.GetString(buffer).Substring(1); 
        }

        /// <summary>
        /// Get
        /// </summary>
        public List<string> Get(string[] TagHierarchy)
        {
			// Tags are searched from the last element back to index 1, each narrowing the text to
			// the first matching outer element; index 0 names the elements returned.
			List<string> ret = new List<string>();

			string s = this.ToString();

            int i = TagHierarchy.Length - 1;

			// search for the required xml as defined by TagHierarchy
			while (i > 0  && (s = GetTag(TagHierarchy[i],s)) != "")
				i--;

			if (s != "")
				ret = Get(TagHierarchy[0],s);
			
			return ret;
		}

        /// <summary>
        /// ReadString
        /// </summary>
        public static string ReadString(string Text)
		{
			string s = "";

            XmlReader XmlRdr = GetXmlReader(Text);

            try
            {
                // Moves onto the first node, which must be the element itself; a leading
                // declaration or whitespace makes the next call throw and gives an empty string.
                XmlRdr.Read();
                s = XmlRdr.ReadElementContentAsString();
            }
            catch
            {
                // If xml is corrupt don't want to return any exception
            }
            return s;
        }

        /// <summary>
        /// Transform
        /// </summary>
        public string Transform(string XSL)
        {
                try
                {
                XmlReader XmlRdr = XmlReader.Create(new StringReader(XSL));

                // Create and load the style sheet.
                XslCompiledTransform XSLTrans = new XslCompiledTransform();
                XSLTrans.Load(XmlRdr);

                StringReader StrRdr = new StringReader(this.ToString());
                StringWriter StrWrtr = new StringWriter();

                XmlRdr = XmlReader.Create(StrRdr);
                // A null argument list means the stylesheet runs without parameters.
                XSLTrans.Transform(XmlRdr, null, StrWrtr );

                return StrWrtr.ToString();
            }
            catch (Exception e)
            {
                // Any load or transform failure is logged and turned into an empty result instead
                // of being thrown.
                Errors.WriteLog("Error in Transform: " + e.Message, Tmail.Errors.eTraceLevel.eTraceLow);

                return string.Empty;
            }
		}

        /// <summary>
        /// ReadInt
        /// </summary>
        public static bool ReadInt(string Text, out int i)
		{
			// Text that is not valid XML reads as empty, so parsing fails and the method returns
			// false with 0.
			return int.TryParse(ReadString(Text), out i);
		}

        /// <summary>
        /// ReadFloat
        /// </summary>
        public static bool ReadFloat(string Text, out float f)
		{
			// Parsing uses the current culture, so the decimal separator depends on the machine.
			return float.TryParse(ReadString(Text), out f);
		}

        /// <summary>
        /// SafeXMLString
        /// </summary>
        public static string SafeXMLString(string NodeText)
		{
            if (NodeText == null)
                return String.Empty;

			// Ampersand is escaped first so the entities added below are not escaped again.
			NodeText = NodeText.Replace("&", "&amp;");
			NodeText = NodeText.Replace("<", "&lt;");
			NodeText = NodeText.Replace(">", "&gt;");
			NodeText = NodeText.Replace("'", "&apos;");
			NodeText = NodeText.Replace("\"", "&quot;");
			// &pound; is not a predefined XML entity, so readers of this text must declare or map
			// it.
			NodeText = NodeText.Replace("£", "&pound;");
			return NodeText;
		}
        
        #endregion

        #region Class Locals

        private static XmlReader GetXmlReader(string Text)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(Text));
			// Stops external entities and DTDs from being fetched while reading.
			reader.XmlResolver = null;
			return reader;
		}

        private XmlReader GetNode(string Tag, ref XmlReader XmlRdr)
		{
			while (XmlRdr.Read() && XmlRdr.Name != Tag);
			
			return XmlRdr;
		}

        private string GetTag(string Tag, string Text)
		{
			XmlReader xmlRdr = GetXmlReader(Text);

			// At EOF ReadOuterXml returns an empty string, which is the "not found" signal for
			// callers.
			return GetNode(Tag, ref xmlRdr).ReadOuterXml();
        }

        private List<string> Get(string Tag, string Text)
		{
			List<string> Ret = new List<string>();

			XmlReader XmlRdr = GetXmlReader(Text);

			// ReadOuterXml already moves past the element; if it lands on an adjacent match that
			// element is taken directly, otherwise the next search starts after it.
			while ((XmlRdr.NodeType == XmlNodeType.Element && XmlRdr.Name == Tag) || !GetNode(Tag, ref XmlRdr).EOF)
				Ret.Add(XmlRdr.ReadOuterXml());

			return Ret;
		}

		#endregion

    }
}
