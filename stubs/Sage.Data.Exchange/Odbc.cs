// Stand-in for the data-exchange framework's ODBC support (Sage.Data.Exchange.Odbc): a dataset reached
// through an ODBC DSN, the extractor base, and the raw query loaded from JSON and run over System.Data.Odbc.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using Newtonsoft.Json;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Odbc
{
    public class OdbcDataset : IDataset
    {
        public OdbcDataset(string dsn, string userName, string password, string identifier, string name,
            string description, string dataPath, string globalIdentifier, bool ownsConnection = false)
        {
            Dsn = dsn;
            UserName = userName;
            Password = password;
            Identifier = identifier;
            Name = name;
            Description = description;
            GlobalIdentifier = globalIdentifier;
        }

        public string Dsn { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string Identifier { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string GlobalIdentifier { get; private set; }

        public string GetConnectionString() => OnGetConnectionString();

        protected virtual string OnGetConnectionString() => $"DSN={Dsn};UID={UserName};PWD={Password}";
    }

    public abstract class OdbcDataExtractor<T> : IDataSyncExtractor where T : IDataSyncAppService
    {
        protected OdbcDataExtractor(T appService)
        {
            AppService = appService;
        }

        public T AppService { get; private set; }
        public IEnumerable<IDataQuery> GetQueries() => OnGetQueries();
        protected abstract IEnumerable<IDataQuery> OnGetQueries();
    }

    /// <summary>
    /// A query given as JSON: { "name", "query" (SQL), "key" (the key column), "columns" (the column names in
    /// order, where the driver does not give the SQL's aliases as they are, e.g. "status.active"),
    /// "isSubQueryOnly", "hidden", "description", "formatting" }. It runs the SQL over the dataset's ODBC
    /// connection; the columns are named by "columns" or the driver and typed by the driver; DBNull becomes null.
    /// </summary>
    public class JSonOdbcDataQuery : DataQuery
    {
        [JsonProperty("name")] private string _name;
        [JsonProperty("query")] public string Query { get; set; }
        [JsonProperty("key")] public string Key { get; set; }
        [JsonProperty("columns")] public List<string> Columns { get; set; }
        [JsonProperty("isSubQueryOnly")] private bool _isSubQueryOnly;
        [JsonProperty("hidden")] private bool _hidden;
        [JsonProperty("description")] private string _description;
        [JsonProperty("formatting")] private DataFormatting _formatting = DataFormatting.Commands;

        public static JSonOdbcDataQuery LoadFrom(IDataSyncAppService appService, Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                var query = JsonConvert.DeserializeObject<JSonOdbcDataQuery>(reader.ReadToEnd());
                query.Adapter = appService;
                return query;
            }
        }

        protected override string OnGetName() => _name;
        protected override bool OnGetIsSubQueryOnly() => _isSubQueryOnly;
        protected override bool OnGetHidden() => _hidden;
        protected override string OnGetDescription() => _description;
        protected override DataFormatting OnGetFormatting() => _formatting;

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            var dataset = context.Dataset as OdbcDataset ?? throw new InvalidOperationException($"Query {Name} needs an ODBC dataset.");
            var rows = new List<object[]>();
            var schema = new ObjectSchema { Name = Name };
            using (var connection = new OdbcConnection(dataset.GetConnectionString()))
            using (var command = new OdbcCommand(Query, connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    var properties = new PropertySchema[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                        properties[i] = new PropertySchema(Columns != null && i < Columns.Count ? Columns[i] : reader.GetName(i), reader.GetFieldType(i));
                    schema.Properties = properties;
                    schema.Key = Key == null ? null : Array.Find(properties, p => p.Name == Key);
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        for (int i = 0; i < values.Length; i++)
                            if (values[i] is DBNull) values[i] = null;
                        rows.Add(values);
                    }
                }
            }
            return new ListDataReader(schema, rows);
        }
    }
}
