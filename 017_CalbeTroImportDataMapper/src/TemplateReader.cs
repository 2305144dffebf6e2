/*
 * Loads an XML template from a file path or an XML string and keeps three things from it: the
 * field definitions under the root's first Fields element, the LegacyImport setting, and the
 * root's Name attribute. Both load methods parse into a document with no XmlResolver, so external
 * resources the document references are not fetched. They then run the same three readers in
 * order. A parse failure throws before any state changes, and the one list object is reused and
 * cleared on each load.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace CalbeTro.ImportDataMapper
{
    internal class TemplateReader
    {
        /// <summary>
        /// Null until the first load; FieldList hands out this same list, so a later load changes
        /// what earlier callers hold.
        /// </summary>
        List<TemplateItem> templateItems;

        bool _legacyImport;
        string _templateName;

        private void ReadTemplateItems(XmlDataDocument templateDocument)
        {
            if (templateItems == null)
            {
                templateItems = new List<TemplateItem>();
            }
            else
            {
                templateItems.Clear();
            }

            foreach (XmlNode node in templateDocument.DocumentElement)
            {
                if (node.Name == "Fields")
                {
                    foreach (XmlNode fieldNode in node)
                    {
                        // A field is skipped only when MapIgnore is exactly "true"; the comparison
                        // is case-sensitive, so "True" is still mapped.
                        if (fieldNode.Attributes["MapIgnore"] == null || string.Compare(
                            fieldNode.Attributes["MapIgnore"].Value, "true") != 0)
                        {
                            bool required = false;
                            // Convert.ToBoolean accepts "true" or "false" in any case and throws
                            // FormatException on other text such as "yes".
                            if (fieldNode.Attributes["MapRequired"] != null &&
                                Convert.ToBoolean(
                                fieldNode.Attributes["MapRequired"].Value))
                            {
                                required = true;
                            }
                            // An absent DefaultValue attribute gives an empty string, not null.
                            string defaultValue = string.Empty;
                            if (fieldNode.Attributes["DefaultValue"] != null)
                            {
                                defaultValue = fieldNode.Attributes["DefaultValue"].Value;
                            }

                            DataType fieldType = DataType.Unknown;

                            if (fieldNode.Attributes["Type"] != null)
                            {
                                // Type names match case-sensitively; an absent or unrecognised
                                // type stays Unknown.
                                switch (fieldNode.Attributes["Type"].Value)
                                {
                                    case "string":
                                        fieldType = DataType.String;
                                        break;
                                    case "date":
                                        fieldType = DataType.Date;
                                        break;
                                    case "integer":
                                        fieldType = DataType.Integer;
                                        break;
                                    case "boolean":
                                        fieldType = DataType.Boolean;
                                        break;
                                }
                            }
                            // Every kept field must carry a Name attribute, otherwise reading
                            // Value throws NullReferenceException.
                            TemplateItem item = new TemplateItem(fieldNode.Attributes["Name"].Value, required,
                                fieldType, defaultValue);
                            templateItems.Add(item);
                        }
                    }
                    // Only the first Fields element is read; later ones are ignored.
                    break;
                }
            }
        }

        private void ReadSettings(XmlDataDocument templateDocument)
        {
            XmlNode settingsNode = templateDocument.DocumentElement.SelectSingleNode("Configuration/Settings/LegacyImport");
            XmlElement legacySettingElement = settingsNode as XmlElement;
            // When the LegacyImport element is absent the flag keeps its earlier value, which is
            // false on a fresh reader; only the exact text "true" sets it.
            if (legacySettingElement != null)
            {
                _legacyImport = legacySettingElement.InnerText == "true";
            }
        }

        private void ReadSchemaName(XmlDataDocument templateDocument)
        {
            XmlElement names = templateDocument.DocumentElement;
            if (names != null)
            {
                // The root must carry a Name attribute, otherwise reading Value throws.
                this._templateName = names.Attributes["Name"].Value;
            }
        }

        private void ProcessTemplate(XmlDataDocument templateDocument)
        {
            ReadTemplateItems(templateDocument);
            ReadSettings(templateDocument);
            ReadSchemaName(templateDocument);
        }

        internal void LoadTemplate(string templateName)
        {
            XmlDataDocument document = new XmlDataDocument();
            document.XmlResolver = null;

            document.Load(templateName);
            ProcessTemplate(document);
        }

        internal void LoadTemplateXml(string templateXml)
        {
            XmlDataDocument document = new XmlDataDocument();
            document.XmlResolver = null;

            document.LoadXml(templateXml);
            ProcessTemplate(document);
        }

        internal List<TemplateItem> FieldList
        {
            get
            {
                return this.templateItems;
            }
        }

        internal bool LegacyImport
        {
            get
            {
                return this._legacyImport;
            }
        }

        internal string TemplateName
        {
            get
            {
                return this._templateName;
            }
        }
    }
}
