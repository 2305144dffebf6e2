/*
 * Holds a dashboard code with the category id it maps to, optional sub-category ids and an
 * optional title override.
 */
using System.Collections.Generic;

namespace MelroLor.CodedQueries.Helpers
{
    class DashboardCategory
    {
        public string Code { get; private set; }
        public int CategoryId { get; private set; }
        public IEnumerable<int> SubCategoryIds { get; private set; }
        public string CategoryTitleOverride { get; private set; }

        /// <summary>
        /// Sub-category ids and the title override stay null when not passed, so readers must check
        /// for null.
        /// </summary>
        public DashboardCategory(string code, int categoryId, IEnumerable<int> subCategoryIds = null, string categoryTitleOverride = null)
        {
            Code = code;
            CategoryId = categoryId;
            SubCategoryIds = subCategoryIds;
            CategoryTitleOverride = categoryTitleOverride;
        }
    }
}
