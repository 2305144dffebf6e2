/*
 * Loads the category list on first access and caches it. One query supplies a title for each
 * category id. A second query supplies each category's name, Low to High nominal code range and
 * sort order, and each of those rows is joined to its title by id. Titles are read first because
 * building a category needs its title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Common;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    public class CategoriesHelper
    {
        /// <summary>
        /// Low and High are kept as strings and compared by NominalRangeHelper, so range membership
        /// follows that helper's ordering of nominal codes.
        /// </summary>
        public class Category
        {
            public Category(int categoryId, string name, string low, string high, int sortOrder, string categoryTitle)
            {
                CategoryId = categoryId;
                Name = name;
                Low = low;
                High = high;
                SortOrder = sortOrder;
                CategoryTitle = categoryTitle;
            }

            public int CategoryId { get; private set; }
            public string Name { get; private set; }
            public string Low { get; private set; }
            public string High { get; private set; }
            public int SortOrder { get; private set; }
            public string CategoryTitle { get; private set; }
            public int SubCategoryId => SortOrder; //Nomenclature has changed, but just return this anyway
        }

        private IDataSyncAppService _adapter;
        private DataContext _context;
        private IEnumerable<Category> _categories;

        public IEnumerable<Category> Categories
        {
            get
            {
                if (_categories == null)
                {
                    // Both queries run only while _categories is still null; QueryCategories
                    // returns a list, so later reads don't query again.
                    IDictionary<int,string> categoryTitles = QueryCategoryTitles();
                    _categories = QueryCategories(categoryTitles);
                }

                return _categories;
            }
        }

        public CategoriesHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        private IDictionary<int,string> QueryCategoryTitles()
        {
            IDataQuery dataQuery = _adapter.GetExtractor().GetQueries().First(q => q.Name == "categoryTitleHelper");
            IDataReader dataReader = new CalculatingDataQuery("Calculate Category Titles", dataQuery, new Dictionary<string, object>()).Run(_context);
            ObjectSchema schema = dataReader.GetSchema();
            SchemaPropertyIndexHelper indexHelper = new SchemaPropertyIndexHelper(schema);
            IDictionary<int,string> categoryTitles = new Dictionary<int, string>();
            while (dataReader.Read())
            {
                object[] values = dataReader.GetValues();
                int category = Convert.ToInt32(values[indexHelper.GetIndex("category")]);
                string title = Convert.ToString(values[indexHelper.GetIndex("title")]);
                // Add throws ArgumentException if the title query returns the same category id
                // twice.
                categoryTitles.Add(category, title);
            }

            return categoryTitles;
        }

        private IEnumerable<Category> QueryCategories(IDictionary<int,string> categoryTitles)
        {
            IDataQuery dataQuery = _adapter.GetExtractor().GetQueries().First(q => q.Name == "categoryHelper");
            IDataReader dataReader = new CalculatingDataQuery("Calculate Categories", dataQuery, new Dictionary<string, object>()).Run(_context);
            ObjectSchema schema = dataReader.GetSchema();
            SchemaPropertyIndexHelper indexHelper = new SchemaPropertyIndexHelper(schema);
            IList<Category> categories = new List<Category>();
            // Rows are kept in read order and ids may repeat; callers that take the first matching
            // category depend on this order.
            while (dataReader.Read())
            {
                object[] values = dataReader.GetValues();
                int category = Convert.ToInt32(values[indexHelper.GetIndex("category")]);
                string name = Convert.ToString(values[indexHelper.GetIndex("name")]);
                string low = Convert.ToString(values[indexHelper.GetIndex("low")]);
                string high = Convert.ToString(values[indexHelper.GetIndex("high")]);
                int sortOrder = Convert.ToInt32(values[indexHelper.GetIndex("sortOrder")]);
                // The indexer throws KeyNotFoundException when a category id has no title row,
                // which aborts the whole load.
                string categoryTitle = categoryTitles[category];
                categories.Add(new Category(category, name, low, high, sortOrder, categoryTitle));
            }

            return categories;
        }
    }
}
