/*
 * Loads a transformation XML file and turns each child of the root's first FieldMappings element
 * into a source-to-sink pair held in FieldList. The document is parsed without an XmlResolver. The
 * list is cleared before reading, so each load replaces the earlier pairs.
 */
using System.Collections.Generic;
using System.Xml;

namespace CalbeTro.ImportDataMapper
{
    internal class TransformationReader
    {
        List<TransformationItem> transformationItems;

        /// <summary>
        /// Created on first access, so the property never returns null, even before any load.
        /// </summary>
        internal List<TransformationItem> FieldList
        {
            get
            {
                if (transformationItems == null)
                {
                    transformationItems = new List<TransformationItem>();
                }
                return this.transformationItems;
            }
        }

        internal void LoadTransformation(string transformationName)
        {
            XmlDataDocument document = new XmlDataDocument();
            document.XmlResolver = null;

            document.Load(transformationName);
            ProcessTransformation(document);
        }

        private void ProcessTransformation(XmlDataDocument transformationDocument)
        {
            ReadTransformationItems(transformationDocument);
        }

        private void ReadTransformationItems(XmlDataDocument transformationDocument)
        {
            FieldList.Clear();

            foreach (XmlNode node in transformationDocument.DocumentElement)
            {
                if (node.Name == "FieldMappings")
                {
                    foreach (XmlNode fieldNode in node)
                    {
                        // Each mapping node needs both Source and Sink attributes; a missing one
                        // throws and leaves the list partly filled.
                        TransformationItem item = new TransformationItem(fieldNode.Attributes["Source"].Value,
                                                                        fieldNode.Attributes["Sink"].Value);
                        FieldList.Add(item);
                    }
                    break;
                }
            }
        }
    }
}
