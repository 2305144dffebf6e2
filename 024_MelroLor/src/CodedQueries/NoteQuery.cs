/*
 * Declares a query named "note" with a fixed row shape. It always produces zero rows and uses "id"
 * as its id property.
 */
using System.Collections.Generic;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
	class NoteQuery : FixedValueQuery
	{
		private const string QueryName = "note";

		protected override string OnGetName()
		{
			return QueryName;
		}

		protected override System.Type OnGetRowType()
		{
			return typeof(Row);
		}

		protected override IList<object> OnGetRowObjects(DataContext context)
		{
			// A new empty list is built on every call, so this query never returns data.
			return new List<object>();
		}

		protected override string OnGetIdPropertyName()
		{
			return "id";
		}

		/// <summary>
		/// Only its properties' names and types are used, as the row schema reported by
		/// OnGetRowType.
		/// </summary>
		class Row
		{
			public string Id { get; set; }

			public string LinkId { get; set; }

			public string LinkType { get; set; }

			/// <summary>
			/// The actual note.
			/// </summary>
			public string Value { get; set; }
		}
	}
}
