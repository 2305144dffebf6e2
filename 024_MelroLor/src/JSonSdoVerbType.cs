using System;
using System.Collections.Generic;
using System.IO;
using MelroLor.Sdo;
using MelroLor.Sdo.JSonSdoVerbType;
using Newtonsoft.Json;
using Sage.Accounts.SdoInterfaces;

namespace MelroLor
{
    /// <summary>
    /// A verb described by an embedded JSON file: its name, the SdoVerbImplementation class that applies
    /// it, and its payload properties. Applying it opens an SDO connection to the dataset's company.
    /// </summary>
    public class JSonSdoVerbType : SdoVerbType
    {
        [JsonProperty("implementation")] public string Implementation { get; set; }
        [JsonProperty("properties")] public List<JSonVerbPropertyDetails> Properties { get; set; }
        /// <summary>
        /// Write-only and private: Json.NET still uses it through JsonProperty to put the JSON
        /// "name" into the base Name.
        /// </summary>
        [JsonProperty("name")] private string VerbName { set { Name = value; } }

        public static JSonSdoVerbType LoadFrom(DataSyncAppService appService, Stream stream)
        {
            // Disposing the reader also closes the caller's stream.
            using (var reader = new StreamReader(stream))
            {
                var verbType = JsonConvert.DeserializeObject<JSonSdoVerbType>(reader.ReadToEnd());
                verbType.Adapter = appService;
                return verbType;
            }
        }

        /// <summary>Named, with a known implementation class and properties.</summary>
        public bool CheckIsValid()
        {
            return !string.IsNullOrEmpty(Name) && Properties != null && GetImplementationType() != null;
        }

        private Type GetImplementationType()
        {
            // Resolved in this assembly only. A missing or abstract type, or one not deriving from
            // SdoVerbImplementation, gives null and so fails CheckIsValid.
            Type type = string.IsNullOrEmpty(Implementation) ? null : GetType().Assembly.GetType(Implementation);
            return type != null && typeof(SdoVerbImplementation).IsAssignableFrom(type) && !type.IsAbstract ? type : null;
        }

        protected override void OnApplyVerb(VerbDataContext context, string jsonObject)
        {
            SdoHelper.ExtractSdoConnectionInfo(context.Dataset, out string dataPath, out string username, out string password);
            using (var connection = ConnectionManager.CreateConnection(SdoHelper.Version, dataPath, username, password, SdoHelper.Unique))
            {
                // Connect reports failure by its return value, so it is turned into an exception
                // before any verb work starts.
                if (!connection.Connect())
                {
                    throw new SdoVerbException("Failed to connect to the company data");
                }
                DoVerbImplementation(connection.SdoWorkspace, context, jsonObject);
            }
        }

        protected override void DoVerbImplementation(ISDOWorkspace sdoWorkspace, VerbDataContext context, string jsonObject)
        {
            // A new instance is made for each application, so nothing set on one carries over to
            // the next. Activator needs the type to have a public parameterless constructor.
            var implementation = (SdoVerbImplementation)Activator.CreateInstance(GetImplementationType());
            implementation.SdoWorkspace = sdoWorkspace;
            implementation.VerbSchema = Properties;
            implementation.ApplyVerb(context, jsonObject);
        }
    }
}
