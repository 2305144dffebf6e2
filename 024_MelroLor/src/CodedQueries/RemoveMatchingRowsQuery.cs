/*
 * Wraps another DataQuery, copies its metadata, and leaves the choice of which rows to keep to a
 * subclass through OnShouldAddRow. OnRun executes the source query and passes this query, as the
 * IRowMatcher, to DataReader along with the source reader. On its first call to Read or GetValues,
 * DataReader reads every source row, asks the matcher about each one, and buffers those accepted
 * in source order.
 */
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
	public abstract class RemoveMatchingRowsQuery : CodedQuery, IRowMatcher
	{
		private DataQuery SourceQuery { get; set; }

		public RemoveMatchingRowsQuery(DataQuery sourceQuery)
			: base(sourceQuery.Name)
		{
			SourceQuery = sourceQuery;
		}

		/// <summary>
		/// Returns true to keep a row; receives the source schema with each row's values.
		/// </summary>
		protected abstract bool OnShouldAddRow(ObjectSchema schema, object[] values);

		protected override DataQueryCapabilities OnGetCapabilities()
		{
			return SourceQuery.Capabilities;
		}

		protected override string OnGetDescription()
		{
			return SourceQuery.Description;
		}

		protected override string OnGetFormatter()
		{
			return SourceQuery.Formatter;
		}

		protected override DataFormatting OnGetFormatting()
		{
			return SourceQuery.Formatting;
		}

		protected override bool OnGetHidden()
		{
			return SourceQuery.Hidden;
		}

		protected override bool OnGetIsSubQueryOnly()
		{
			return SourceQuery.IsSubQueryOnly;
		}

		protected override string OnGetName()
		{
			return SourceQuery.Name;
		}

		protected override IEnumerable<string> OnGetTags()
		{
			return SourceQuery.Tags;
		}

		protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
		{
			// Lends this query's Adapter to the source query when the source has none.
			if (SourceQuery.Adapter == null)
			{
				SourceQuery.Adapter = Adapter;
			}

			DataContext sourceContext = new DataContext(context.ServiceProvider, context.ConnectivityAdapter, context.Dataset, SourceQuery);
			// Passing this makes the subclass's OnShouldAddRow the filter for every row.
			return new DataReader(SourceQuery.Run(sourceContext, stateBefore), this);
		}

		/// <summary>
		/// Public IRowMatcher entry point, which forwards to the subclass hook.
		/// </summary>
		public bool ShouldAddRow(ObjectSchema schema, object[] values)
		{
			return OnShouldAddRow(schema, values);
		}

		/// <summary>
		/// Public, so any IRowMatcher can filter any IDataReader through it.
		/// </summary>
		public class DataReader : IDataReader
		{
			private IDataReader SourceReader { get; set; }

			private IList<object[]> CachedValues { get; set; }

			private int CurrentRow { get; set; }

			private IRowMatcher RowMatcher { get; set; }

			public DataReader(IDataReader sourceReader, IRowMatcher rowMatcher)
			{
				SourceReader = sourceReader;
				RowMatcher = rowMatcher;
			}

			public void Dispose()
			{
				SourceReader.Dispose();
			}

			public ObjectSchema GetSchema()
			{
				return SourceReader.GetSchema();
			}

			public QueryDeltaState GetState()
			{
				return SourceReader.GetState();
			}

			/// <summary>
			/// Advances after returning, so call Read before each GetValues.
			/// </summary>
			public object[] GetValues()
			{
				if (CachedValues == null)
				{
					CalculateCachedValues();
				}

				return CachedValues[CurrentRow++];
			}

			public bool Read()
			{
				if (CachedValues == null)
				{
					CalculateCachedValues();
				}

				return CurrentRow < CachedValues.Count();
			}

			private void CalculateCachedValues()
			{
				// The schema is fetched once and shared by every matcher call.
				ObjectSchema schema = GetSchema();

				IList<object[]> values = new List<object[]>();

				while (SourceReader.Read())
				{
					object[] row = SourceReader.GetValues();
					if (ShouldAddRow(schema, row))
					{
						values.Add(row);
					}
				}

				// Accepted rows stay in source order; if none match, Read returns false at once.
				CachedValues = values;
				CurrentRow = 0;
			}

			private bool ShouldAddRow(ObjectSchema schema, object[] values)
			{
				return RowMatcher.ShouldAddRow(schema, values);
			}
		}
	}
}
