/*
 * Holds one field definition read by TemplateReader: its name, whether mapping it is required, its
 * data type and a default value, all fixed at construction.
 */
namespace CalbeTro.ImportDataMapper
{
    internal class TemplateItem
    {
        string _fieldName;
        /// <summary>
        /// True only when the template's MapRequired attribute converts to true.
        /// </summary>
        bool _required;
        /// <summary>
        /// Unknown when the template gives no recognised Type.
        /// </summary>
        DataType _fieldType;
        string _defaultValue;
        public TemplateItem(string fieldName, bool required, DataType fieldType, string defaultValue)
        {
            this._fieldName = fieldName;
            this._required = required;
            this._fieldType = fieldType;
            this._defaultValue = defaultValue;
        }
        public string FieldName
        {
            get
            {
                return _fieldName;
            }
        }
        public bool Required
        {
            get
            {
                return _required;
            }
        }
        public DataType FieldType
        {
            get
            {
                return _fieldType;
            }
        }
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
        }
    }
}
