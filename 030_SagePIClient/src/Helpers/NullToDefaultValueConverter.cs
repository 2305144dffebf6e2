/*
 * Maps JSON null to the default value of a struct type when reading, and writes that default back
 * as null, so for an int the values 0 and null stand for each other.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.PI.Client.Helpers {
    internal class NullToDefaultValueConverter<T> : JsonConverter where T : struct {
        public override bool CanConvert(Type objectType) {
            // Only the exact type T matches, so a T? property is not handled by this converter.
            return objectType == typeof(T);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            JToken token = JToken.Load(reader);
            if (token == null || token.Type == JTokenType.Null) {
                return default(T);
            }

            return token.ToObject(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            if (EqualityComparer<T>.Default.Equals((T)value, default(T))) {
                writer.WriteNull();
                return;
            }
            writer.WriteValue(value);
        }
    }
}
