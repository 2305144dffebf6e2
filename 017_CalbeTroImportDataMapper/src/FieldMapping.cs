/*
 * Holds one entry of the import map: the output column name, the input column that feeds it if
 * any, an optional transformation name, the required flag, the data type, the default and the
 * current row's value. MapSourceToDestination overwrites that value for each input row before
 * CsvOutputAdapter writes it. SaveMap and LoadMap binary-serialize the class.
 */
using System;
using System.Runtime.Serialization;


namespace CalbeTro.ImportDataMapper {
	[Serializable]
	class FieldMapping {

		private string _sourceField;
		private string _destinationField;
		/// <summary>
		/// OptionalField lets a stream that lacks this field still deserialize, leaving it null.
		/// </summary>
		[OptionalField]
		private string _transformationField;
		private bool _fieldRequired;
		private string _fieldData;
		private DataType _fieldDataType;
		/// <summary>
		/// No constructor assigns the default, so it stays empty unless the setter is used.
		/// </summary>
		private string _fieldDefault = string.Empty;

		public FieldMapping() {
			this._sourceField = null;
			this._destinationField = null;
			this._transformationField = null;
			this._fieldRequired = false;
			this._fieldData = null;
			this._fieldDataType = DataType.Unknown;
		}

		public FieldMapping(String sourceField, String destinationField, String transformationField, Boolean fieldRequired, String fieldData, DataType fieldDataType)
			: this(sourceField, destinationField, fieldRequired, fieldData, fieldDataType) {
			this._transformationField = transformationField;
		}

		public FieldMapping(String sourceField, String destinationField, Boolean fieldRequired, String fieldData, DataType fieldDataType) {
			this._sourceField = sourceField;
			this._destinationField = destinationField;
			this._fieldRequired = fieldRequired;
			this._fieldData = fieldData;
			this._fieldDataType = fieldDataType;
		}

		/// <summary>
		/// A null or empty source means the field is unmapped. The writer then outputs an empty
		/// value, or drops the column unless legacy import is on.
		/// </summary>
		public Boolean IsMapped {
			get {
				return (!String.IsNullOrEmpty(SourceField));
			}
		}

		public String SourceField {
			get {
				return _sourceField;
			}
			set {
				_sourceField = value;
			}
		}

		public String DestinationField {
			get {
				return _destinationField;
			}
			set {
				_destinationField = value;
			}
		}

		public String TransformationField {
			get {
				return _transformationField;
			}
			set {
				_transformationField = value;
			}
		}

		public Boolean FieldRequired {
			get {
				return _fieldRequired;
			}
			set {
				_fieldRequired = value;
			}
		}

		public String FieldData {
			get {
				return _fieldData;
			}
			set {
				_fieldData = value;
			}
		}

		public DataType FieldDataType {
			get {
				return _fieldDataType;
			}
			set {
				_fieldDataType = value;
			}
		}

		public string FieldDefault {
			get {
				return _fieldDefault;
			}

			set {
				_fieldDefault = value;
			}
		}
	}
}
