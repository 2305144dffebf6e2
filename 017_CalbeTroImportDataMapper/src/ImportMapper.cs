using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace CalbeTro.ImportDataMapper {
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Defines a class to map different import file layouts
	/// </summary>
	[ComVisible(true)]
	[Guid("9A68D36A-3E80-4BF2-A6DF-FEF9F2167039")]
	[ProgId("DALRONO.14.ImportDataMapper.ImportMapper")]
	public class ImportMapper : IImportMapper2, IImportMapper {
		String _templateName = String.Empty;
		List<FieldMapping> _fieldMappings;
		List<String> _inputFields;
		List<TemplateItem> _templateFields;
		List<TransformationItem> _transformationFields;
		Boolean _legacyImport;

		/// <summary>
		/// The lazy getters never return null, so callers can use these lists without checks.
		/// </summary>
		List<FieldMapping> FieldMappings {
			get {
				if (_fieldMappings == null) {
					_fieldMappings = new List<FieldMapping>();
				}

				return _fieldMappings;
			}
		}

		List<String> InputFields {
			get {
				if (_inputFields == null) {
					_inputFields = new List<String>();
				}

				return _inputFields;
			}
		}

		List<TemplateItem> TemplateFields {
			get {
				if (_templateFields == null) {
					_templateFields = new List<TemplateItem>();
				}

				return _templateFields;
			}
		}

		List<TransformationItem> TransformationFields {
			get {
				if (_transformationFields == null) {
					_transformationFields = new List<TransformationItem>();
				}

				return _transformationFields;
			}
		}

		#region Template data handling methods

		/// <summary>
		/// Extract the data from the template object
		/// </summary>
		/// <param name="reader">Template containing the data to be loaded into the mapper</param>
		private void ExtractTemplateData(TemplateReader reader) {
			this._templateFields = reader.FieldList;
			this._legacyImport = reader.LegacyImport;
			this._templateName = reader.TemplateName;
		}

		/// <summary>
		/// Load the import template from XML file.
		/// 
		/// If no fields are loaded attempt to load the sink template instead.
		/// </summary>
		/// <param name="templatename">Filename of an XML template</param>
		public void LoadTemplate(string templatename) {
			TemplateReader templateReader = new TemplateReader();

			templateReader.LoadTemplate(templatename);

			// When the template gives no fields, the same path in lower case with "source" changed
			// to "sink" is tried.
			if (templateReader.FieldList.Count == 0) {
				StringBuilder subtractFile = new StringBuilder(templatename.ToLower());
				subtractFile.Replace("source", "sink");
				templateReader.LoadTemplate(subtractFile.ToString());
			}

			ExtractTemplateData(templateReader);
		}

		public void LoadTransformation() {
			TransformationSearcher searcher = new TransformationSearcher();
			// An empty path means no transformation was found and the current list is kept.
			String transformationPath = searcher.Search(_templateName);

			if (transformationPath != String.Empty) {
				TransformationReader reader = new TransformationReader();
				reader.LoadTransformation(transformationPath);
				ExtractTransformationData(reader);
			}
		}

		private void ExtractTransformationData(TransformationReader reader) {
			this._transformationFields = reader.FieldList;
		}

		/// <summary>
		/// Load the import template from an XML string.
		/// </summary>
		/// <param name="templateXml">Template Xml to be loaded</param>
		public void LoadTemplateXml(string templateXml) {
			TemplateReader reader = new TemplateReader();

			reader.LoadTemplateXml(templateXml);
			ExtractTemplateData(reader);
		}
		#endregion

		/// <summary>
		/// Load the input field names from the first row of the file.
		/// Extrapolate where the field has no name.
		/// </summary>
		/// <param name="sourcefilename">The input file should be the full path and file name to the source data</param>
		/// <param name="sourceWithHeaders">Indicate whether input data has headers in the first row</param>
		public void LoadInputColumnList(string sourcefilename, Boolean sourceWithHeaders) {
			InputAdapter adapter = InputAdapterFactory.GetInputAdapter(sourcefilename);

			adapter.OpenFile(sourcefilename);

			try {
				if (sourceWithHeaders) {
					// With headers, column names come straight from the first row.
					_inputFields = adapter.ReadHeaders();
				} else {
					// Without headers, columns are named by letter from the first row's width: 3
					// columns give A, B, C.
					int cnt = adapter.GetColumnCount();
					InputFields.Clear();
					for (int idx = 0; idx < cnt; idx++) {
						InputFields.Add(MapperUtilities.GetColumnLetter(idx));
					}
				}
			} finally {
				adapter.CloseFile();
			}
		}

		/// <summary>
		/// Load a map from a serialized(binary) file.
		/// </summary>
		/// <param name="filename">Filename to load</param>
		/// <returns>Returns true if the load was successful</returns>
		public Boolean LoadMap(string filename) {
			Stream map = null;

			try {
				map = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
			} catch (UnauthorizedAccessException) {
				//Unable to access a System Folder
				return false;

			}

			List<FieldMapping> mappings = new List<FieldMapping>();
			FieldMappings.Clear();
			BinaryFormatter bf = new BinaryFormatter();
			FieldMappingDeserializationBinder binder = new FieldMappingDeserializationBinder();
			bf.Binder = binder;

			try {
				FieldMapping fMap = null;
				// Reads mappings until the stream ends; the end shows up as an exception, which is
				// caught and treated as normal.
				while ((fMap = (FieldMapping)bf.Deserialize(map)) != null) {
					mappings.Add(fMap);
				}
			} catch (SerializationException) {
			} catch (XmlException) {
			}

			map.Close();

			foreach (FieldMapping mapItem in mappings) {
				FieldMappings.Add(mapItem);
			}

			// Mappings whose source column is not in the current input are unmapped so they cannot
			// point at missing columns.
			if (InputFields.Count > 0) {
				foreach (FieldMapping mapping in FieldMappings) {
					String sourceItem = InputFields.Find(delegate(String s) { return s.Equals(mapping.SourceField); });
					if (sourceItem == null) {
						mapping.SourceField = null;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Save the current map to a serialized(binary) file
		/// </summary>
		/// <param name="filename">The full path to the file</param>
		/// <returns>Returns true if the file was saved</returns>
		public Boolean SaveMap(string filename) {
			// Overwrites any existing file; mappings are written one object after another, the
			// layout LoadMap reads.
			Stream map = File.Open(filename, FileMode.Create);
			BinaryFormatter bf = new BinaryFormatter();

			foreach (FieldMapping mapping in FieldMappings) {
				bf.Serialize(map, mapping);
			}

			map.Close();

			return true;
		}

		/// <summary>
		/// Clear the field mappings without changing the count.
		/// </summary>
		public void ClearMap() {
			foreach (FieldMapping mapping in FieldMappings) {
				mapping.SourceField = null;
			}
		}


		/// <summary>
		/// Builds the map used for the transformation file.
		/// </summary>
		public void BuildMapForTransformation() {
			// assign the source field names for transformation purposes
			if (TransformationFields.Count == FieldMappings.Count) {
				for (int cnt = 0; cnt < FieldMappings.Count; cnt++) {
					FieldMappings[cnt].TransformationField = TransformationFields[cnt].Source;
				}
			}
		}

		/// <summary>
		/// Reads the import file columns and computes a map.
		/// </summary>
		/// <param name="sourcefilename">The input file should be the full path and file name to the source data</param>
		/// <param name="sourceWithHeaders">Indicate whether input data has headers in the first row</param>
		public void BuildMap(string sourcefilename, bool sourceWithHeaders) {

			// If any mapping already has a source, the existing map is kept and only the input
			// columns are reloaded.
			if (FieldMappings.Count > 0) {
				foreach (FieldMapping mapping in FieldMappings) {
					// Use existing map
					if (mapping.SourceField != null && mapping.SourceField.Length > 0) {
						LoadInputColumnList(sourcefilename, sourceWithHeaders);
						return;
					}
				}
			}
			FieldMappings.Clear();

			foreach (TemplateItem item in TemplateFields) {
				FieldMapping fieldmap = new FieldMapping();
				fieldmap.DestinationField = item.FieldName;
				fieldmap.FieldRequired = item.Required;
				fieldmap.FieldDefault = item.DefaultValue;
				fieldmap.FieldDataType = item.FieldType;
				FieldMappings.Add(fieldmap);
			}

			LoadInputColumnList(sourcefilename, sourceWithHeaders);

			BuildMapForTransformation();

			// Each input column is matched to the first mapping whose destination or
			// transformation name equals it exactly.
			foreach (String inputField in InputFields) {
				foreach (FieldMapping fieldMap in FieldMappings) {
					if (fieldMap.DestinationField.Equals(inputField)) {
						fieldMap.SourceField = inputField;

						if (fieldMap.TransformationField == null) {
							break;
						}

						// When a transformation name exists, it replaces the destination name
						// written to the output header.
						fieldMap.DestinationField = fieldMap.TransformationField;
						break;
					}

					if (fieldMap.TransformationField != null) {
						if (fieldMap.TransformationField.Equals(inputField)) {
							fieldMap.DestinationField = fieldMap.TransformationField;
							fieldMap.SourceField = inputField;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Read all input rows from the import file.
		/// Reassemble the data according to the mapping.
		/// 	This requires rearranging the columns.
		/// Write out the data to a destination file.
		/// </summary>
		/// <param name="sourcefilename">The input file should be the full path and file name to the source data</param>
		/// <param name="destinationfilename">The output file should be the full path and file name to the output data</param>
		/// <param name="sourceWithHeaders">Indicate whether input data has headers in the first row</param>
		public void MapSourceToDestination(String sourcefilename, String destinationfilename, Boolean sourceWithHeaders) {
			InputAdapter inAdapter = InputAdapterFactory.GetInputAdapter(sourcefilename);
			OutputAdapter outAdapter = OutputAdapterFactory.GetOutputAdapter(destinationfilename, _legacyImport);

			inAdapter.OpenFile(sourcefilename);
			try {
				outAdapter.OpenFile(destinationfilename, inAdapter.FileEncoding);
				try {
					// Skip the header columns
					if (sourceWithHeaders) {
						inAdapter.ReadLine();
					}

					outAdapter.WriteHeaders(FieldMappings);

					List<String> fields;

					while ((fields = inAdapter.ReadLine()) != null) {
						int idxField;

						foreach (FieldMapping mapping in FieldMappings) {
							if (mapping.SourceField != null && mapping.SourceField.Length > 0) {
								// Column positions come from InputFields, which must have been
								// loaded from the same file and header setting.
								idxField = InputFields.IndexOf(mapping.SourceField);
								// A row shorter than the mapping has no value for it, so the
								// field's default is written.
								if (idxField >= 0 && idxField < fields.Count) {
									mapping.FieldData = fields[idxField];
									// 	Call adapters simple formatting routine
									inAdapter.FormatData(mapping);
								} else {
									mapping.FieldData = null;
								}
							}
						}

						// Writes one output row per input row, in template order.
						outAdapter.WriteLine(FieldMappings);
					}
				} finally {
					outAdapter.CloseFile();
				}
			} finally {
				inAdapter.CloseFile();
			}
		}

		/// <summary>
		/// Forces the release of any COM interop objects and triggers the Garbage Collector
		/// </summary>
		public void ReleaseInterfaces() {
			// Release the Excel application if used
			ExcelApplication.ReleaseApplication();

			// Collecting and waiting for finalizers lets runtime wrappers for COM objects go away
			// so Excel can exit.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		public IImportMappings GetMappings() {
			return new ImportMappings(FieldMappings);
		}

		public IImportMappings2 GetMappings2() {
			return new ImportMappings(FieldMappings);
		}

		public IInputColumns GetInputColumns() {
			// May wrap a null list when no input columns have been loaded; the cursor then reports
			// a count of 0.
			return new InputColumns(_inputFields);
		}

		public IExcelFileServices GetExcelFileServices() {
			return new ExcelFileServices();
		}
	}
}
