/*
 * Wraps another DataQuery and reports that query's name, capabilities, formatting, tags and other
 * metadata as its own. On run, it executes the source query and wraps the resulting reader. On the
 * first call to Read or GetValues, the wrapper drains the whole source and keeps only the first
 * row for each key column value.
 */
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor.CodedQueries
{
	public class RemoveDuplicateIdRowsQuery : CodedQuery
	{
		private DataQuery SourceQuery { get; set; }

		public RemoveDuplicateIdRowsQuery(DataQuery sourceQuery)
			: base(sourceQuery.Name)
		{
			SourceQuery = sourceQuery;
		}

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
			// Lends this query's Adapter to the source query when the source has none, so the
			// source can run.
			if (SourceQuery.Adapter == null)
			{
				SourceQuery.Adapter = Adapter;
			}

			// A fresh context is built around the source query, while the service provider,
			// connectivity adapter and dataset are reused.
			DataContext sourceContext = new DataContext(context.ServiceProvider, context.ConnectivityAdapter, context.Dataset, SourceQuery);
			return new RemoveDuplicateRowsDataReader(SourceQuery.Run(sourceContext, stateBefore));
		}

		private class RemoveDuplicateRowsDataReader : IDataReader
		{
			private IDataReader SourceReader { get; set; }

			private IList<object[]> CachedValues { get; set; }

			private int CurrentRow { get; set; }

			public RemoveDuplicateRowsDataReader(IDataReader sourceReader)
			{
				SourceReader = sourceReader;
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
			/// Each call moves to the next row, so callers pair every GetValues with one Read.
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

				// Read does not advance; after the last row has been taken, it returns false.
				return CurrentRow < CachedValues.Count();
			}

			private void CalculateCachedValues()
			{
				// Rows are compared by the string form of the key column, so values such as 1 and
				// "1" count as the same id.
				int keyIndex = GetSchema().GetKeyIndex();
				Dictionary<string, object[]> cachedRows = new Dictionary<string, object[]>();

				while (SourceReader.Read())
				{
					object[] values = SourceReader.GetValues();
					string id = values[keyIndex].ToString();
					// When an id repeats, the first row read is kept and later ones are dropped.
					if (!cachedRows.ContainsKey(id))
					{
						cachedRows.Add(id, values);
					}
				}

				CachedValues = cachedRows.Values.ToList();
				CurrentRow = 0;
			}
		}
	}
}
