// Stand-in for the data-exchange framework's query model (Sage.Data.Exchange.Model): the query classes the
// adapters derive from (DataQuery, CodedQuery, CalculatingDataQuery, ProjectingDataQuery, UnionDataQuery),
// schemas and readers. Written from what the adapters (024, 023) call; it does the real work on the rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sage.Data.Exchange.Model
{
    public enum DataQueryCapabilities { None = 0, Read = 1, Reading = 1, Delta = 2, SupportsAccurateRecordCount = 4 }

    public enum DataFormatting { Commands, Custom, UserDefined, Squeaky, ReadReady }

    public enum NameNormalization { None, CamelCase }

    public enum SecurityCategory { None, Sensitive }

    /// <summary>Opaque state a query hands back for the next delta run.</summary>
    public class QueryDeltaState
    {
        public string Value { get; set; }
    }

    public class PropertySchema
    {
        public PropertySchema(string name, Type type, NameNormalization normalization = NameNormalization.None)
        {
            Name = name;
            Type = type;
            Normalization = normalization;
        }

        public string Name { get; set; }
        public Type Type { get; set; }
        public NameNormalization Normalization { get; set; }
    }

    public class ObjectSchema
    {
        public string Name { get; set; }
        public PropertySchema Key { get; set; }
        public PropertySchema[] Properties { get; set; } = new PropertySchema[0];

        /// <summary>Position of the key among the properties, -1 without a key.</summary>
        public int GetKeyIndex()
        {
            if (Key == null) return -1;
            return Array.FindIndex(Properties, p => p == Key || p.Name == Key.Name);
        }

        public int IndexOf(string name) => Array.FindIndex(Properties, p => p.Name == name);
    }

    /// <summary>Rows of a query: Read says whether a row is there, GetValues gives it (in schema order).</summary>
    public interface IDataReader : IDisposable
    {
        ObjectSchema GetSchema();
        QueryDeltaState GetState();
        object[] GetValues();
        bool Read();
    }

    public interface IRowMatcher
    {
        bool ShouldAddRow(ObjectSchema schema, object[] values);
    }

    public interface IDataQuery
    {
        string Name { get; }
        bool Hidden { get; }
        bool IsSubQueryOnly { get; }
        DataFormatting Formatting { get; }
        DataQueryCapabilities Capabilities { get; }
        IDataReader Run(DataContext context);
        IDataReader Run(DataContext context, QueryDeltaState stateBefore);
    }

    /// <summary>What a query runs with: the app service (a service provider), the connectivity adapter,
    /// the dataset and the query.</summary>
    public class DataContext
    {
        public DataContext(IServiceLocator serviceProvider, string connectivityAdapter, IDataset dataset, IDataQuery query)
        {
            ServiceProvider = serviceProvider;
            ConnectivityAdapter = connectivityAdapter;
            Dataset = dataset;
            Query = query;
        }

        public IServiceLocator ServiceProvider { get; private set; }
        public string ConnectivityAdapter { get; private set; }
        public IDataset Dataset { get; private set; }
        public IDataQuery Query { get; private set; }
    }

    public abstract class DataQuery : IDataQuery
    {
        public IDataSyncAppService Adapter { get; set; }
        public string Name => OnGetName();
        public DataQueryCapabilities Capabilities => OnGetCapabilities();
        public string Description => OnGetDescription();
        public string Formatter => OnGetFormatter();
        public DataFormatting Formatting => OnGetFormatting();
        public bool Hidden => OnGetHidden();
        public bool IsSubQueryOnly => OnGetIsSubQueryOnly();
        public IEnumerable<string> Tags => OnGetTags();

        public IDataReader Run(DataContext context) => Run(context, null);

        public IDataReader Run(DataContext context, QueryDeltaState stateBefore) => OnRun(context, stateBefore);

        protected virtual string OnGetName() => GetType().Name;
        protected virtual DataQueryCapabilities OnGetCapabilities() => DataQueryCapabilities.Read;
        protected virtual string OnGetDescription() => string.Empty;
        protected virtual string OnGetFormatter() => null;
        protected virtual DataFormatting OnGetFormatting() => DataFormatting.Commands;
        protected virtual bool OnGetHidden() => false;
        protected virtual bool OnGetIsSubQueryOnly() => false;
        protected virtual IEnumerable<string> OnGetTags() => Enumerable.Empty<string>();
        protected abstract IDataReader OnRun(DataContext context, QueryDeltaState stateBefore);
    }

    /// <summary>A query written in code, named at construction.</summary>
    public abstract class CodedQuery : DataQuery
    {
        private readonly string _name;

        protected CodedQuery(string name)
        {
            _name = name;
        }

        protected override string OnGetName() => _name;
    }

    /// <summary>A reader over rows already in memory.</summary>
    public class ListDataReader : IDataReader
    {
        private readonly ObjectSchema _schema;
        private readonly IList<object[]> _rows;
        private int _next;
        private object[] _current;

        public ListDataReader(ObjectSchema schema, IList<object[]> rows)
        {
            _schema = schema;
            _rows = rows;
        }

        public ObjectSchema GetSchema() => _schema;
        public QueryDeltaState GetState() => null;
        public object[] GetValues() => _current;

        public bool Read()
        {
            if (_next >= _rows.Count) return false;
            _current = _rows[_next++];
            return true;
        }

        public void Dispose() { }
    }

    /// <summary>
    /// Adds or replaces columns of a source query: each value is a calculator (fed the named source
    /// columns of the row), a "{column}" template, or a constant.
    /// </summary>
    public class CalculatingDataQuery : CodedQuery
    {
        private static readonly Regex Field = new Regex(@"\{([^{}]+)\}");
        private readonly IDataQuery _source;
        private readonly IDictionary<string, object> _values;

        public CalculatingDataQuery(string name, IDataQuery source, IDictionary<string, object> values) : base(name)
        {
            _source = source;
            _values = values;
        }

        public CalculatingDataQuery(string name) : this(name, null, null) { }

        protected virtual IDataQuery GetSource() => _source;

        protected virtual IDictionary<string, object> GetCalculatedValues() => _values;

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            var source = _source ?? GetSource();
            var values = _values ?? GetCalculatedValues() ?? new Dictionary<string, object>();
            var reader = source.Run(new DataContext(context.ServiceProvider, context.ConnectivityAdapter, context.Dataset, source), stateBefore);
            return new CalculatingReader(Name, reader, values);
        }

        private class CalculatingReader : IDataReader
        {
            private readonly IDataReader _source;
            private readonly IDictionary<string, object> _values;
            private readonly ObjectSchema _sourceSchema;
            private readonly ObjectSchema _schema;
            private readonly int[] _targets;

            public CalculatingReader(string name, IDataReader source, IDictionary<string, object> values)
            {
                _source = source;
                _values = values;
                _sourceSchema = source.GetSchema();
                var properties = _sourceSchema.Properties.Select(p => new PropertySchema(p.Name, p.Type, p.Normalization)).ToList();
                _targets = new int[values.Count];
                int i = 0;
                foreach (var entry in values)
                {
                    Type type = entry.Value is Calculator calculator ? calculator.ResultType : typeof(string);
                    int index = properties.FindIndex(p => p.Name == entry.Key);
                    if (index < 0)
                    {
                        properties.Add(new PropertySchema(entry.Key, type));
                        index = properties.Count - 1;
                    }
                    else
                    {
                        properties[index].Type = type;
                    }
                    _targets[i++] = index;
                }
                int keyIndex = _sourceSchema.GetKeyIndex();
                _schema = new ObjectSchema
                {
                    Name = name,
                    Properties = properties.ToArray(),
                    Key = keyIndex >= 0 ? properties[keyIndex] : null
                };
            }

            public ObjectSchema GetSchema() => _schema;
            public QueryDeltaState GetState() => _source.GetState();
            public bool Read() => _source.Read();
            public void Dispose() => _source.Dispose();

            public object[] GetValues()
            {
                object[] row = _source.GetValues();
                var result = new object[_schema.Properties.Length];
                Array.Copy(row, result, Math.Min(row.Length, result.Length));
                int i = 0;
                foreach (var entry in _values)
                {
                    result[_targets[i++]] = Calculate(entry.Value, row);
                }
                return result;
            }

            private object Calculate(object value, object[] row)
            {
                switch (value)
                {
                    case Calculator calculator:
                        var inputs = calculator.Inputs.Select(n => Input(row, n)).ToArray();
                        return calculator.DoCalculation(inputs);
                    case string template when template.IndexOf('{') >= 0:
                        return Field.Replace(template, m => _sourceSchema.IndexOf(m.Groups[1].Value) >= 0
                            ? Convert.ToString(Input(row, m.Groups[1].Value)) : m.Value);
                    default:
                        return value;
                }
            }

            private object Input(object[] row, string name)
            {
                int index = _sourceSchema.IndexOf(name);
                if (index < 0) throw new InvalidOperationException($"Column '{name}' not found in query '{_sourceSchema.Name}'.");
                object value = row[index];
                return value is DBNull ? null : value;
            }
        }

        /// <summary>Works out one column of a row from the named source columns.</summary>
        public abstract class Calculator
        {
            protected Calculator(IList<string> inputs, Type resultType) : this(inputs, resultType, SecurityCategory.None) { }

            protected Calculator(IList<string> inputs, Type resultType, SecurityCategory securityCategory)
            {
                Inputs = inputs.ToList();
                ResultType = resultType;
                SecurityCategory = securityCategory;
            }

            public IList<string> Inputs { get; private set; }
            public Type ResultType { get; private set; }
            public SecurityCategory SecurityCategory { get; private set; }

            public object DoCalculation(object[] inputValues) => OnDoCalculation(inputValues);

            protected abstract object OnDoCalculation(object[] inputValues);
        }
    }

    /// <summary>Drops the black-listed columns of a source query (names that are not there are ignored).</summary>
    public abstract class ProjectingDataQuery : CodedQuery
    {
        private readonly IDataQuery _source;

        protected ProjectingDataQuery(string name, IDataQuery source) : base(name)
        {
            _source = source;
        }

        protected abstract List<string> GetBlacklist();

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            var reader = _source.Run(new DataContext(context.ServiceProvider, context.ConnectivityAdapter, context.Dataset, _source), stateBefore);
            var blacklist = new HashSet<string>(GetBlacklist());
            var schema = reader.GetSchema();
            var keep = Enumerable.Range(0, schema.Properties.Length).Where(i => !blacklist.Contains(schema.Properties[i].Name)).ToArray();
            var projected = new ObjectSchema
            {
                Name = Name,
                Properties = keep.Select(i => schema.Properties[i]).ToArray(),
                Key = schema.Key != null && !blacklist.Contains(schema.Key.Name) ? schema.Key : null
            };
            return new MappedReader(reader, projected, row => keep.Select(i => row[i]).ToArray());
        }
    }

    /// <summary>Runs its sources one after another; the columns are lined up by name (a column a source
    /// lacks is null), in the order they first appear.</summary>
    public abstract class UnionDataQuery : DataQuery
    {
        protected abstract IEnumerable<UnionSource> GetSources();

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            var readers = new List<IDataReader>();
            foreach (var source in GetSources())
            {
                if (source.Query is DataQuery query && query.Adapter == null) query.Adapter = Adapter;
                readers.Add(source.Query.Run(new DataContext(context.ServiceProvider, context.ConnectivityAdapter, context.Dataset, source.Query), stateBefore));
            }
            var properties = new List<PropertySchema>();
            PropertySchema key = null;
            foreach (var reader in readers)
            {
                var schema = reader.GetSchema();
                foreach (var p in schema.Properties)
                {
                    if (!properties.Any(q => q.Name == p.Name)) properties.Add(new PropertySchema(p.Name, p.Type, p.Normalization));
                }
                if (key == null && schema.Key != null) key = properties.First(q => q.Name == schema.Key.Name);
            }
            var union = new ObjectSchema { Name = Name, Properties = properties.ToArray(), Key = key };
            return new UnionReader(union, readers);
        }

        public class UnionSource
        {
            public UnionSource(IDataQuery query)
            {
                Query = query;
            }

            public IDataQuery Query { get; private set; }
        }

        private class UnionReader : IDataReader
        {
            private readonly ObjectSchema _schema;
            private readonly List<IDataReader> _readers;
            private readonly List<int[]> _maps;
            private int _current;

            public UnionReader(ObjectSchema schema, List<IDataReader> readers)
            {
                _schema = schema;
                _readers = readers;
                _maps = readers.Select(r => schema.Properties.Select(p => r.GetSchema().IndexOf(p.Name)).ToArray()).ToList();
            }

            public ObjectSchema GetSchema() => _schema;
            public QueryDeltaState GetState() => null;

            public bool Read()
            {
                while (_current < _readers.Count)
                {
                    if (_readers[_current].Read()) return true;
                    _current++;
                }
                return false;
            }

            public object[] GetValues()
            {
                var row = _readers[_current].GetValues();
                return _maps[_current].Select(i => i < 0 ? null : row[i]).ToArray();
            }

            public void Dispose() => _readers.ForEach(r => r.Dispose());
        }
    }

    /// <summary>A reader that reshapes each row of another.</summary>
    public class MappedReader : IDataReader
    {
        private readonly IDataReader _source;
        private readonly ObjectSchema _schema;
        private readonly Func<object[], object[]> _map;

        public MappedReader(IDataReader source, ObjectSchema schema, Func<object[], object[]> map)
        {
            _source = source;
            _schema = schema;
            _map = map;
        }

        public ObjectSchema GetSchema() => _schema;
        public QueryDeltaState GetState() => _source.GetState();
        public bool Read() => _source.Read();
        public object[] GetValues() => _map(_source.GetValues());
        public void Dispose() => _source.Dispose();
    }

    /// <summary>The queries of an extractor.</summary>
    public class DataQueries : List<IDataQuery>
    {
    }
}

namespace Sage.Data.Exchange.CalculatingDataQuery
{
    /// <summary>The calculator type as adapters name it outside a calculating query.</summary>
    public abstract class Calculator : Sage.Data.Exchange.Model.CalculatingDataQuery.Calculator
    {
        protected Calculator(IList<string> inputs, Type resultType) : base(inputs, resultType) { }

        protected Calculator(IList<string> inputs, Type resultType, Sage.Data.Exchange.Model.SecurityCategory category) : base(inputs, resultType, category) { }
    }
}

namespace Sage.Data.Exchange.UnionDataQuery
{
    /// <summary>The union source as adapters name it outside a union query.</summary>
    public class UnionSource : Sage.Data.Exchange.Model.UnionDataQuery.UnionSource
    {
        public UnionSource(Sage.Data.Exchange.Model.IDataQuery query) : base(query) { }
    }
}
