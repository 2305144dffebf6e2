/*
 * Builds the revenue dashboard's categories from the subcategories of sales category 1. The three
 * subcategories with the lowest SubCategoryId each get their own entry. Every remaining sales
 * subcategory is gathered into a single "Other" entry. The list is computed on the first
 * GetCategories call and cached after that.
 */
using MelroLor.CodedQueries.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor.CodedQueries
{
	class Revenue : RevenueExpenseQuery
	{
		const string QueryName = "revenue";
		const int SalesCategoryId = 1;
		const int SubCategoryCount = 3;

		private IEnumerable<DashboardCategory> _categories;

		public Revenue() :
			base(QueryName)
		{
		}

		protected override IEnumerable<DashboardCategory> GetCategories()
		{
			if (_categories == null)
			{
				_categories = CalculateCategories();
			}

			return _categories;
		}

		private IEnumerable<DashboardCategory> CalculateCategories()
		{
			IList<DashboardCategory> result = new List<DashboardCategory>();

			IEnumerable<CategoriesHelper.Category> topSubCategories = GetTopSubCategories(SubCategoryCount);

			int num = 1;
			foreach (CategoriesHelper.Category topSubCategory in topSubCategories)
			{
				// Ids run ChartOfAccounts1, ChartOfAccounts2 and ChartOfAccounts3 in SubCategoryId
				// order.
				string id = $"ChartOfAccounts{num++}";
				int[] categoryIds = new int[] { topSubCategory.SubCategoryId };
				result.Add(new DashboardCategory(id, SalesCategoryId, categoryIds, topSubCategory.Name));
			}

			// With three or fewer sales subcategories, Other is still added but holds no ids.
			IEnumerable<CategoriesHelper.Category> otherSubCategories = GetOtherSubCategories(topSubCategories);

			string id2 = "ChartOfAccountsRest";
			IEnumerable<int> subCategories = otherSubCategories.Select(c => c.SubCategoryId);
			string title = "Other";
			result.Add(new DashboardCategory(id2, SalesCategoryId, subCategories, title));

			return result;
		}

		/// <summary>
		/// Excludes categories by matching SortOrder rather than SubCategoryId.
		/// </summary>
		private IEnumerable<CategoriesHelper.Category> GetOtherSubCategories(IEnumerable<CategoriesHelper.Category> subCategoriesToIgnore)
		{
			return SalesCategories
				.Where(cat => !subCategoriesToIgnore.Any(toIgnore => toIgnore.SortOrder == cat.SortOrder));
		}

		/// <summary>
		/// Returns fewer than topCount when there are fewer sales subcategories.
		/// </summary>
		private IEnumerable<CategoriesHelper.Category> GetTopSubCategories(int topCount)
		{
			return SalesCategories
				.OrderBy(cat => cat.SubCategoryId)
				.Take(topCount);
		}

		/// <summary>
		/// Re-filters CategoriesHelper.Categories each time it is read.
		/// </summary>
		private IEnumerable<CategoriesHelper.Category> SalesCategories
			=> CategoriesHelper.Categories.Where(cat => cat.CategoryId == SalesCategoryId);
	}
}
