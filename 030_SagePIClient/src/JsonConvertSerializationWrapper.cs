/*
 * Wraps Json.NET with two settings objects built once in the constructor. Outgoing request models
 * are written with dates as "yyyy-MM-dd" and null members left out, while incoming responses are
 * read with extra converters registered for int and bool.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;

namespace Sage.PI.Client
{
    internal class JsonConvertSerializationWrapper : IJsonSerializationWrapper
    {
        private readonly JsonSerializerSettings _serializeSettings;
        private readonly JsonSerializerSettings _deserializeSettings;

        public JsonConvertSerializationWrapper()
        {
            // One enum converter instance is shared by both settings objects.
            var stringEnumConverter = new CustomStringEnumConverter();
            // Because nulls are dropped, optional request arguments left at null do not appear in
            // the JSON body, and the date format drops any time of day.
            _serializeSettings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter> { stringEnumConverter, new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd" } },
                NullValueHandling = NullValueHandling.Ignore
            };
            // These settings have no date converter, so response dates use Json.NET's default
            // parsing.
            _deserializeSettings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter> { stringEnumConverter, new NullToDefaultValueConverter<int>(), new NullToDefaultValueConverter<bool>() }
            };
        }

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, _deserializeSettings);
        }

        public string Serialize<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj, _serializeSettings);
        }
    }
}
