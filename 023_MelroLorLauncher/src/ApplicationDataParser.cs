/*
 * Deserializes a JSON string into the requested type using Newtonsoft.Json.
 */
using System;
using Newtonsoft.Json;

namespace MelroLor.Launcher
{
    public class ApplicationDataParser
    {
        public T Parse<T>(string applicationData)
        {
            try
            {
                var result = JsonConvert.DeserializeObject<T>(applicationData);
                return result;
            }
            catch (Exception)
            {
                // Any exception, malformed JSON included, yields default(T), which is null for
                // reference types.
                return default(T);
            }
        }
    }
}
