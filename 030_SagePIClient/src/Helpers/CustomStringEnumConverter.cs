/*
 * Reads enums like StringEnumConverter, but an undefined or unreadable value becomes null for a
 * nullable enum type. For a non-nullable type it raises EnumSerializationException, which carries
 * the enum's full name and the raw value from the server.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Sage.PI.Client.Exceptions;

namespace Sage.PI.Client.Helpers {
    internal class CustomStringEnumConverter : StringEnumConverter {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var isNullableType = IsNullableType(objectType);
            var type = isNullableType ? Nullable.GetUnderlyingType(objectType) : objectType;

            try {
                var intValue = 0;
                // Numeric input, e.g. 7 for an enum defining only 0 and 1, is checked against the
                // defined values before the base converter runs; a numeric string such as "7"
                // takes the same path.
                if (int.TryParse(reader?.Value?.ToString(), out intValue) && reader?.Value != null && !Enum.IsDefined(type, intValue)) {
                    if (isNullableType) {
                        return null;
                    }
                    throw new EnumSerializationException("Error converting value " + reader.Value.ToString() + " to type " + type?.FullName, type?.FullName, reader.Value.ToString());
                }
                return base.ReadJson(reader, objectType, existingValue, serializer);
            } catch (JsonSerializationException e) {
                if (isNullableType) {
                    return null;
                }
                throw new EnumSerializationException(e.Message, type?.FullName, reader?.Value?.ToString());
            }
        }

        private bool IsNullableType(Type t) {
            return (null != t) && t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Nullable<>));
        }
    }
}
