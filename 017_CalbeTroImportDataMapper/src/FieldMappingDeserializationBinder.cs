using System;
using System.Reflection;

namespace CalbeTro.ImportDataMapper {
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;


	/// <summary>
	/// Limits map-file deserialization to FieldMapping and DataType and ignores the assembly name.
	/// </summary>
	sealed class FieldMappingDeserializationBinder : SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName) {
			String resolvedTypeName = typeName;
			// Type names without the CalbeTro prefix are given it before comparison.
			if (typeName.StartsWith("ImportDataMapper.")) {
				resolvedTypeName = "CalbeTro." + typeName;
			}

			// The comparison is ordinal, so case must match. For example,
			// "ImportDataMapper.FieldMapping" becomes "CalbeTro.ImportDataMapper.FieldMapping" and
			// matches.
			if (String.Equals(resolvedTypeName, typeof(FieldMapping).FullName, StringComparison.Ordinal)) {
				return typeof(FieldMapping);
			}

			if (String.Equals(resolvedTypeName, typeof(DataType).FullName, StringComparison.Ordinal)) {
				return typeof(DataType);
			}

			// LoadMap catches this exception and keeps the mappings it read before it.
			throw new SerializationException("Unexpected type in map file: " + typeName);
		}
	}
}
