/*
 * Supplies the expense query with four fixed dashboard categories. The inherited
 * RevenueExpenseQuery logic reads them through GetCategories.
 */
using System.Collections.Generic;
using MelroLor.CodedQueries.Helpers;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
	class Expense : RevenueExpenseQuery
	{
		/// <summary>
		/// Each entry pairs a chart-of-accounts name with a number and leaves the last two
		/// arguments null. The same array instance is returned on every call.
		/// </summary>
		private readonly DashboardCategory[] _categories =
		{
			new DashboardCategory("ChartOfAccounts1", 2, null, null),
			new DashboardCategory("ChartOfAccounts2", 3, null, null),
			new DashboardCategory("ChartOfAccounts3", 4, null, null),
			new DashboardCategory("ChartOfAccounts4", 10, null, null)
		};

		private const string QueryName = "expense";
		public Expense() : base(QueryName)
		{

		}

	    protected override IEnumerable<DashboardCategory> GetCategories()
	    {
	        return _categories;
	    }
	}
}
