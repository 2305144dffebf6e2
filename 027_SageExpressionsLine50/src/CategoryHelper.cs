/*
 * Accumulates report totals per key in nine parallel collections (current, brought-forward and
 * year-to-date balances, plus ratio, budget and prior-year figures, each with a YTD twin), with
 * category slots 0 to 10 for each key, and combines fixed slots into subtotals. The four add
 * families store values and hand them back unchanged, while the readers and formulas take results
 * out. Every add, read and formula method first calls ConstructKeyBuckets. That call creates a
 * key's zeroed slots on first use and wipes them when category 0 or 1 arrives after the key has
 * reached category 9 or more, which starts a new pass. Overloads without a key use one default
 * key, and State snapshots and restores everything.
 */
using System.Collections.Generic;
using Sage.Expressions;
using System.ComponentModel;

namespace Sage.Expressions.Line50
{
    [Sage.Expressions.FunctionLibrary(FunctionLibraryOptions.Internal)]
    internal class CategoryHelper : IRequiresExpressionState
    {
        /// <summary>
        /// Highest slot index. ConstructKeyBuckets creates slots 0 through this value (eleven per
        /// key) and treats a current category of this value minus one, that is 9, or more as a
        /// finished pass that the next category 0 or 1 call clears.
        /// </summary>
        private const int CHART_CATEGORY_COUNT = 10;

        /// <summary>
        /// Key used by every overload that takes no key argument. Keys compare with Equals, so a
        /// caller passing an equal string as its own key reaches these same buckets.
        /// </summary>
        private object _Default = "Static string for default object";

        /// <summary>
        /// Each collection maps a key to its slots, from category index to running total.
        /// ConstructKeyBuckets adds and removes a key in all nine together, so the same slot index
        /// means the same category in each. This one is filled only by the YTD branch of Add.
        /// </summary>
        private Dictionary<object, Dictionary<int, double>> _CategoryBalancesYTD;
        /// <summary>
        /// Filled only by the YTD branch of Add, from its BFBalance argument. It is read by
        /// CategoryValueBF and PREV_YEAR_ADJ.
        /// </summary>
        private Dictionary<object, Dictionary<int, double>> _CategoryBalancesBF;
        /// <summary>
        /// Filled by the non-YTD branch of Add and read by the MTH formulas. Its null check alone
        /// decides whether CreateBalances builds all ten collections.
        /// </summary>
        private Dictionary<object, Dictionary<int, double>> _CategoryBalances;

        /// <summary>
        /// Ratio, budget and prior-year slots are written only by AddRatio, AddBudget and
        /// AddPriorYear. bIsYTD picks between each collection and its YTD twin.
        /// </summary>
        private Dictionary<object, Dictionary<int, double>> _CategoryRatio;
        private Dictionary<object, Dictionary<int, double>> _CategoryRatioYTD;
        private Dictionary<object, Dictionary<int, double>> _CategoryBudget;
        private Dictionary<object, Dictionary<int, double>> _CategoryBudgetYTD;
        private Dictionary<object, Dictionary<int, double>> _CategoryPriorYear;
        private Dictionary<object, Dictionary<int, double>> _CategoryPriorYearYTD;

        /// <summary>
        /// For each key, the highest category any add method has written so far, starting at 1.
        /// Adds with a lower category are not stored, so values only accumulate in ascending
        /// category order. A value of 9 or more lets the next category 0 or 1 call clear the key.
        /// </summary>
        private Dictionary<object, int> _CurrentCategory;



        #region IRequiresExpressionState
        /// <summary>
        /// The getter first makes sure the default key exists, then returns deep copies of all ten
        /// collections, so later additions do not change a snapshot already handed out.
        /// </summary>
        object IRequiresExpressionState.State
        {
            get
            {
                // Category 9 is outside the 0/1 reset test, so this only creates the default key
                // when it is missing and never clears existing totals.
                ConstructKeyBuckets(_Default, 9);

                return new State()
                {
                    CurrentCategory = CopyArray(_CurrentCategory),
                    Balances = CopyArray(_CategoryBalances),
                    BalancesYTD = CopyArray(_CategoryBalancesYTD),
                    BalancesBF = CopyArray(_CategoryBalancesBF),
                    Ratio = CopyArray(_CategoryRatio),
                    RatioYTD = CopyArray(_CategoryRatioYTD),
                    Budget = CopyArray(_CategoryBudget),
                    BudgetYTD = CopyArray(_CategoryBudgetYTD),
                    PriorYear = CopyArray(_CategoryPriorYear),
                    PriorYearYTD = CopyArray(_CategoryPriorYearYTD)
                };
            }
            set
            {
                // The value must be a State from the getter: any other type throws
                // InvalidCastException, and a null value or a null member fails during copying.
                // Copying again means this object does not share dictionaries with the snapshot
                // passed in, so that snapshot stays reusable.
                State state = (State)value;
                _CategoryBalancesYTD = CopyArray(state.BalancesYTD);
                _CategoryBalancesBF = CopyArray(state.BalancesBF);
                _CategoryBalances = CopyArray(state.Balances);
                _CategoryRatio = CopyArray(state.Ratio);
                _CategoryRatioYTD = CopyArray(state.RatioYTD);
                _CategoryBudget = CopyArray(state.Budget);
                _CategoryBudgetYTD = CopyArray(state.BudgetYTD);
                _CategoryPriorYear = CopyArray(state.PriorYear);
                _CategoryPriorYearYTD = CopyArray(state.PriorYearYTD);
                _CurrentCategory = CopyArray(state.CurrentCategory);
            }
        }

        /// <summary>
        /// Container for a snapshot; its fields mirror the ten private collections one to one.
        /// </summary>
        private class State
        {
            public Dictionary<object, Dictionary<int, double>> BalancesYTD;
            public Dictionary<object, Dictionary<int, double>> BalancesBF;
            public Dictionary<object, Dictionary<int, double>> Balances;

            public Dictionary<object, Dictionary<int, double>> Ratio;
            public Dictionary<object, Dictionary<int, double>> RatioYTD;
            public Dictionary<object, Dictionary<int, double>> Budget;
            public Dictionary<object, Dictionary<int, double>> BudgetYTD;
            public Dictionary<object, Dictionary<int, double>> PriorYear;
            public Dictionary<object, Dictionary<int, double>> PriorYearYTD;

            public Dictionary<object, int> CurrentCategory;
        }

        /// <summary>
        /// A one-level copy is enough because the values are plain ints.
        /// </summary>
        private Dictionary<object, int> CopyArray(Dictionary<object, int> iVal)
        {
            return new Dictionary<object, int>(iVal);
        }

        /// <summary>
        /// Copies two levels: a new outer dictionary and a new slot dictionary for each key, so
        /// writes to slots in either copy do not show in the other. The key objects themselves are
        /// shared references.
        /// </summary>
        private Dictionary<object, Dictionary<int, double>> CopyArray(Dictionary<object, Dictionary<int, double>> iVal)
        {
            Dictionary<object, Dictionary<int, double>> rVal = new Dictionary<object, Dictionary<int, double>>();
            foreach (object index in iVal.Keys)
            {
                rVal[index] = new Dictionary<int, double>(iVal[index]);
            }
            return rVal;
        }
        #endregion


        #region Methods

        public void Reset()
        {
            // do nothing: we never want to reset the category
            // buckets, since they are common resource buckets for custom functions
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the empty collections and the default key's eleven zeroed slots with current
        /// category 1, so the keyless overloads work before any other call.
        /// </summary>
        public CategoryHelper()
        {
            // CreateBalances builds only while this is null.
            _CategoryBalances = null;
            CreateBalances();
            ConstructKeyBuckets(_Default, 0);
        }

        /// <summary>
        /// Builds all ten collections at once. The single null check on _CategoryBalances stands
        /// for all of them, so a second call keeps the existing data.
        /// </summary>
        private void CreateBalances()
        {
            if (_CategoryBalances == null)
            {
                _CategoryBalances = new Dictionary<object, Dictionary<int, double>>();
                _CategoryBalancesBF = new Dictionary<object, Dictionary<int, double>>();
                _CategoryBalancesYTD = new Dictionary<object, Dictionary<int, double>>();
                _CategoryRatio = new Dictionary<object, Dictionary<int, double>>();
                _CategoryRatioYTD = new Dictionary<object, Dictionary<int, double>>();
                _CategoryBudget = new Dictionary<object, Dictionary<int, double>>();
                _CategoryBudgetYTD = new Dictionary<object, Dictionary<int, double>>();
                _CategoryPriorYear = new Dictionary<object, Dictionary<int, double>>();
                _CategoryPriorYearYTD = new Dictionary<object, Dictionary<int, double>>();
                _CurrentCategory = new Dictionary<object, int>();
            }
        }

        /// <summary>
        /// For Category 0 or 1 on a known key whose current category is 9 or more, it first drops
        /// that key from every collection. It then creates the key if missing, with current
        /// category 1 and slots 0 to 10 set to 0. Example: after Add at category 9,
        /// CategoryValue(1, key) removes the key, recreates it and returns 0. A null key throws
        /// ArgumentNullException from the dictionary lookups.
        /// </summary>
        private void ConstructKeyBuckets(object key, int Category)
        {
            if ((Category == 0) || (Category == 1))
            {
                if (_CurrentCategory.ContainsKey(key)) //We know this object
                {
                    // CHART_CATEGORY_COUNT - 1 is 9, so the reset fires only once a pass has
                    // reached category 9 or 10. Categories 2 to 8 never reset.
                    if (_CurrentCategory[key] >= CHART_CATEGORY_COUNT - 1)
                    {
                        _CurrentCategory.Remove(key);
                        _CategoryBalances.Remove(key);
                        _CategoryBalancesBF.Remove(key);
                        _CategoryBalancesYTD.Remove(key);
                        _CategoryRatio.Remove(key);
                        _CategoryRatioYTD.Remove(key);
                        _CategoryBudget.Remove(key);
                        _CategoryBudgetYTD.Remove(key);
                        _CategoryPriorYear.Remove(key);
                        _CategoryPriorYearYTD.Remove(key);
                    }
                }
            }

            if (_CategoryBalances == null)
            {
                CreateBalances();
            }

            // A key that was not just removed keeps its totals. Only new or just-removed keys fall
            // through to be created.
            if (_CategoryBalances.ContainsKey(key))
            {
                return;
            }

            // New keys start at current category 1, not 0. On a fresh key, Add(false, 0, 5, 0) is
            // treated as lower, returns 5 and stores nothing.
            _CurrentCategory.Add(key, 1);
            _CategoryBalances.Add(key, new Dictionary<int, double>());
            _CategoryBalancesBF.Add(key, new Dictionary<int, double>());
            _CategoryBalancesYTD.Add(key, new Dictionary<int, double>());
            _CategoryRatio.Add(key, new Dictionary<int, double>());
            _CategoryRatioYTD.Add(key, new Dictionary<int, double>());
            _CategoryBudget.Add(key, new Dictionary<int, double>());
            _CategoryBudgetYTD.Add(key, new Dictionary<int, double>());
            _CategoryPriorYear.Add(key, new Dictionary<int, double>());
            _CategoryPriorYearYTD.Add(key, new Dictionary<int, double>());
            // The bound is inclusive, which gives eleven slots 0 through 10. Any Category above 10
            // throws KeyNotFoundException once a slot is read or updated.
            for (int i = 0; i <= CHART_CATEGORY_COUNT; i++)
            {
                _CategoryBalances[key].Add(i, 0d);
                _CategoryBalancesBF[key].Add(i, 0d);
                _CategoryBalancesYTD[key].Add(i, 0d);
                _CategoryRatio[key].Add(i, 0d);
                _CategoryRatioYTD[key].Add(i, 0d);
                _CategoryBudget[key].Add(i, 0d);
                _CategoryBudgetYTD[key].Add(i, 0d);
                _CategoryPriorYear[key].Add(i, 0d);
                _CategoryPriorYearYTD[key].Add(i, 0d);
            }
        }
        #endregion

        #region Balance Field Manipultation
        /// <summary>
        /// Keyless overloads throughout the class forward to the keyed version with _Default, so
        /// they all share one set of buckets.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double Add(bool bIsYTD, int Category, double Balance, double BFBalance)
        {
            return Add(bIsYTD, Category, Balance, BFBalance, _Default);
        }

        /// <summary>
        /// Stores Balance in the current or YTD slots and returns Balance unchanged, so an
        /// expression can show the value while accumulating it. Example on a new key: Add(true, 3,
        /// 100, 20) raises current to 3, YTD[3] to 100 and BF[3] to 20, then returns 100. A later
        /// Add(true, 2, 50, 0) returns 50 and stores nothing.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double Add(bool bIsYTD, int Category, double Balance, double BFBalance, object key)
        {
            ConstructKeyBuckets(key, Category);
            // Categories below the key's current one pass through unstored. The current category
            // is shared with AddPriorYear, AddRatio and AddBudget, so an add in any family can
            // block lower adds in the others.
            if (Category < _CurrentCategory[key])
            {
                return Balance;
            }
            // Raising the current category here is what blocks later lower-category adds to this
            // key.
            if (Category > _CurrentCategory[key])
            {
                _CurrentCategory[key] = Category;
            }
            // BFBalance is used only on the YTD path; a non-YTD call ignores it.
            if (bIsYTD)
            {
                _CategoryBalancesYTD[key][Category] += Balance;
                _CategoryBalancesBF[key][Category] += BFBalance;
            }
            else
            {
                _CategoryBalances[key][Category] += Balance;
            }
            return Balance;
        }
        #endregion

        #region Prior Year Balance Field Manipulation

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double AddPriorYear(bool bIsYTD, int Category, double Balance)
        {
            return AddPriorYear(bIsYTD, Category, Balance, _Default);
        }

        /// <summary>
        /// Same category gate as Add, then adds Balance to the prior-year or prior-year YTD slot
        /// and returns it unchanged.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double AddPriorYear(bool bIsYTD, int Category, double Balance, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category < _CurrentCategory[key])
            {
                return Balance;
            }
            if (Category > _CurrentCategory[key])
            {
                _CurrentCategory[key] = Category;
            }
            if (bIsYTD)
            {
                _CategoryPriorYearYTD[key][Category] += Balance;
            }
            else
            {
                _CategoryPriorYear[key][Category] += Balance;
            }
            return Balance;
        }
        #endregion

        #region Ratio Field Manipulation
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double AddRatio(bool bIsYTD, int Category, double Balance)
        {
            return AddRatio(bIsYTD, Category, Balance, _Default);
        }

        /// <summary>
        /// Same category gate as Add. The test below is negated compared with Add, so false selects
        /// the non-YTD ratio slot.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double AddRatio(bool bIsYTD, int Category, double Balance, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category < _CurrentCategory[key])
            {
                return Balance;
            }
            if (Category > _CurrentCategory[key])
            {
                _CurrentCategory[key] = Category;
            }
            if (!bIsYTD)
            {
                _CategoryRatio[key][Category] += Balance;
            }
            else
            {
                _CategoryRatioYTD[key][Category] += Balance;
            }
            return Balance;
        }
        #endregion

        #region Budget Field Manipulation

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double AddBudget(bool bIsYTD, int Category, double Balance)
        {
            return AddBudget(bIsYTD, Category, Balance, _Default);
        }

        /// <summary>
        /// Same category gate and return value as AddRatio, writing into the budget collections.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double AddBudget(bool bIsYTD, int Category, double Balance, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category < _CurrentCategory[key])
            {
                return Balance;
            }
            if (Category > _CurrentCategory[key])
            {
                _CurrentCategory[key] = Category;
            }
            if (!bIsYTD)
            {
                _CategoryBudget[key][Category] += Balance;
            }
            else
            {
                _CategoryBudgetYTD[key][Category] += Balance;
            }
            return Balance;
        }
        #endregion

        #region Category Balance Functions
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryValue(int Category)
        {
            return CategoryValue(Category, _Default);
        }

        /// <summary>
        /// Reads one slot after ConstructKeyBuckets. An unknown key is created and yields 0, and
        /// asking for category 0 or 1 after the key reached category 9 clears the key and also
        /// yields 0.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryValue(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryBalances[key][Category];
        }


        // Balance Brought Forward

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryValueBF(int Category)
        {
            return CategoryValueBF(Category, _Default);
        }

        /// <summary>
        /// Reads the brought-forward slot that only the YTD branch of Add fills.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryValueBF(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryBalancesBF[key][Category];
        }


        /// <summary>
        /// Reads the YTD slot, with the same creation and reset side effects as CategoryValue.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryValueYTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryBalancesYTD[key][Category];
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryValueYTD(int Category)
        {
            return CategoryValueYTD(Category, _Default);
        }
        #endregion

        #region Ratio Functions
        // Ratio

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryRatioYTD(int Category, object key)
        {
            // The ratio, budget and prior-year readers mirror CategoryValue on their own
            // collections, including the clearing side effect for categories 0 and 1.
            ConstructKeyBuckets(key, Category);
            return _CategoryRatioYTD[key][Category];
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryRatioYTD(int Category)
        {
            return CategoryRatioYTD(Category, _Default);
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryRatio(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryRatio[key][Category];
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryRatio(int Category)
        {
            return CategoryRatio(Category, _Default);
        }
        #endregion

        #region Budget Category
        // Budget

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryBudget(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryBudget[key][Category];
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryBudget(int Category)
        {
            return CategoryBudget(Category, _Default);
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryBudgetYTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryBudgetYTD[key][Category];
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryBudgetYTD(int Category)
        {
            return CategoryBudgetYTD(Category, _Default);
        }
        #endregion

        #region Prior Year Category
        // Prior Year 

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryPriorYear(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryPriorYear[key][Category];
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryPriorYear(int Category)
        {
            return CategoryPriorYear(Category, _Default);
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryPriorYearYTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            return _CategoryPriorYearYTD[key][Category];
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double CategoryPriorYearYTD(int Category)
        {
            return CategoryPriorYearYTD(Category, _Default);
        }
        #endregion

        #region Financial Summary Balances

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CURR_ASSET_YTD(int Category)
        {
            return SUM_CURR_ASSET_YTD(Category, _Default);
        }
        /// <summary>
        /// Only Category 7 gives a value: YTD slots 6 plus 7, so 200 and 50 give 250. Every other
        /// category returns 0 but still runs the bucket setup.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CURR_ASSET_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);

            if (Category == 7)
            {
                return _CategoryBalancesYTD[key][6] + _CategoryBalancesYTD[key][7];
            }

            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CURR_ASSET_MTH(int Category)
        {
            return SUM_CURR_ASSET_MTH(Category, _Default);
        }
        /// <summary>
        /// Same as SUM_CURR_ASSET_YTD, over the current balances instead of YTD.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CURR_ASSET_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);

            if (Category == 7)
            {
                return _CategoryBalances[key][6] + _CategoryBalances[key][7];
            }

            return 0;
        }

        /*
		 * Cat 0 - blank for spacing
		 * Cat 1 - Fixed Assets
		 * Cat 2 - Investments
		 * Cat 3 - Current Assets
		 * Cat 4 - Less than 1 Year loans
		 * Cat 5 - Trade CR and other CR
		 * Cat 6 - misc CR
		 * Cat 7 - Corporation Tax
		 * Cat 8 - Less than 1 Year Loans (included in category 10 of Share Capital and Reserve)
		 * Cat 9 - Long term Loans
		 * Cat 10 - Share Capital and Reserves
		*/

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BS_CALC_BF_YTD(int Category)
        {
            return BS_CALC_BF_YTD(Category, _Default);
        }

        /// <summary>
        /// Sums slots of the YTD collection (the BF collection is not read). Categories 5 to 7 give
        /// YTD[5]+YTD[6]+YTD[7], and 8 also adds YTD[8]. Example: 100, 30, 20 and 5 give 150 for
        /// categories 5 to 7 and 155 for 8. Other categories give 0.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BS_CALC_BF_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);

            switch (Category)
            {
                case 5:
                case 6:
                case 7:
                    return (_CategoryBalancesYTD[key][5] + _CategoryBalancesYTD[key][6] + _CategoryBalancesYTD[key][7]);
                case 8:
                    return (_CategoryBalancesYTD[key][5] + _CategoryBalancesYTD[key][6] + _CategoryBalancesYTD[key][7] + _CategoryBalancesYTD[key][8]);
            }
            return 0;
        }


        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BS_CALC_MTH(int Category)
        {
            return BS_CALC_MTH(Category, _Default);
        }

        /// <summary>
        /// Same grouping as BS_CALC_BF_YTD, applied to the current balances.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BS_CALC_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);

            switch (Category)
            {
                case 5:
                case 6:
                case 7:
                    return (_CategoryBalances[key][5] + _CategoryBalances[key][6] + _CategoryBalances[key][7]);
                case 8:
                    return (_CategoryBalances[key][5] + _CategoryBalances[key][6] + _CategoryBalances[key][7] + _CategoryBalances[key][8]);
            }
            return 0;
        }

        /*
		 * Cat 0 - blank for spacing
		 * Cat 1 - Turnover
		 * Cat 2 - Cost of Sales
		 * Cat 3 - Gross Profit
		 * Cat 4 - Net Expenditure
		 * Cat 9 - Profit Before Tax
		*/

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_PL_YTD(int Category)
        {
            return SUM_PL_YTD(Category, _Default);
        }

        /// <summary>
        /// Category 9 only. Example: YTD slots 1 to 4 of -1000, 400, 100 and 200 sum to -300, which
        /// negates to 300. BF slots 1 to 4 summing to -50 make PREV_YEAR_ADJ return 50, so the
        /// result is 300 - 50 = 250.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_PL_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 9)
            {
                // Subtracting PREV_YEAR_ADJ, itself a negated BF sum, adds the brought-forward
                // slots back, so the result is the BF sum minus the YTD sum over slots 1 to 4.
                return -(_CategoryBalancesYTD[key][2] + _CategoryBalancesYTD[key][3] + _CategoryBalancesYTD[key][4] + _CategoryBalancesYTD[key][1]) - PREV_YEAR_ADJ(Category, key);
            }

            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_PL_MTH(int Category)
        {
            return SUM_PL_MTH(Category, _Default);
        }

        /// <summary>
        /// Negated sum of current slots 1 to 4 for Category 9. Unlike SUM_PL_YTD, no
        /// brought-forward adjustment is applied.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_PL_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 9)
            {
                return -(_CategoryBalances[key][2] + _CategoryBalances[key][3] + _CategoryBalances[key][4] + _CategoryBalances[key][1]);
            }

            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PREV_YEAR_ADJ(int Category)
        {
            return PREV_YEAR_ADJ(Category, _Default);
        }

        /// <summary>
        /// Negated sum of BF slots 1 to 4 for Category 9, else 0. SUM_PL_YTD also calls it, and
        /// with Category 9 the setup call there cannot clear the key.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PREV_YEAR_ADJ(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);

            if (Category == 9)
            {
                return -(_CategoryBalancesBF[key][1] + _CategoryBalancesBF[key][2] + _CategoryBalancesBF[key][3] + _CategoryBalancesBF[key][4]);
            }

            return 0;
        }

        /*
		 * Cat 0 - blank for spacing
		 * Cat 1 - Share Capital
		 * Cat 2 - Dividends
		 * Cat 3 - Other Reserves
		 * Cat 4 - Retained Earnings for the Year
		 * Cat 9 - Long Term Loans in the Capital Header
		*/

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CAPITAL_MTH(int Category)
        {
            return SUM_CAPITAL_MTH(Category, _Default);
        }

        /// <summary>
        /// Category 9 only: the negated sum of current slots 1, 2, 3, 4 and 9. Example: -500, 100,
        /// -50, -200 and -150 sum to -800 and give 800.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CAPITAL_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);

            if (Category == 9)
            {
                return -(_CategoryBalances[key][1] + _CategoryBalances[key][9] + _CategoryBalances[key][2] + _CategoryBalances[key][3] + _CategoryBalances[key][4]);
            }

            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CAPITAL_YTD(int Category)
        {
            return SUM_CAPITAL_YTD(Category, _Default);
        }
        /// <summary>
        /// Same five-slot negated sum as SUM_CAPITAL_MTH, over the YTD balances.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double SUM_CAPITAL_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 9)
            {
                return -(_CategoryBalancesYTD[key][1] + _CategoryBalancesYTD[key][9] + _CategoryBalancesYTD[key][2] + _CategoryBalancesYTD[key][3] + _CategoryBalancesYTD[key][4]);
            }

            return 0;
        }
        #endregion

        #region Profit and Loss Functions

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_CALC_MTH(int Category)
        {
            return PL_CALC_MTH(Category, _Default);
        }

        /// <summary>
        /// Category 3 yields slot 1 minus slots 2 and 3, and Category 9 also subtracts slot 4;
        /// other categories give 0. With slots 1000, 400, 0 and 200 that is 600 for category 3 and
        /// 400 for category 9.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_CALC_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryBalances[key][1] - _CategoryBalances[key][2] - _CategoryBalances[key][3];
            }
            if (Category == 9)
            {
                return _CategoryBalances[key][1] - _CategoryBalances[key][2] - _CategoryBalances[key][3] - _CategoryBalances[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_CALC_YTD(int Category)
        {
            return PL_CALC_YTD(Category, _Default);
        }

        /// <summary>
        /// Same subtraction pattern as PL_CALC_MTH, over the YTD balances.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_CALC_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryBalancesYTD[key][1] - _CategoryBalancesYTD[key][2] - _CategoryBalancesYTD[key][3];
            }
            if (Category == 9)
            {
                return _CategoryBalancesYTD[key][1] - _CategoryBalancesYTD[key][2] - _CategoryBalancesYTD[key][3] - _CategoryBalancesYTD[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PY_PL_CALC_MTH(int Category)
        {
            return PY_PL_CALC_MTH(Category, _Default);
        }

        /// <summary>
        /// Adds the prior-year slots rather than subtracting them. Example: slots 1000, -400 and
        /// -100 give 500 here for Category 3, but 1500 from PRIOR_YEAR_DISP_MTH over the same
        /// collection.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PY_PL_CALC_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryPriorYear[key][1] + _CategoryPriorYear[key][2] + _CategoryPriorYear[key][3];
            }
            if (Category == 9)
            {
                return _CategoryPriorYear[key][1] + _CategoryPriorYear[key][2] + _CategoryPriorYear[key][3] + _CategoryPriorYear[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PY_PL_CALC_YTD(int Category)
        {
            return PY_PL_CALC_YTD(Category, _Default);
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PY_PL_CALC_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryPriorYearYTD[key][1] + _CategoryPriorYearYTD[key][2] + _CategoryPriorYearYTD[key][3];
            }
            if (Category == 9)
            {
                return _CategoryPriorYearYTD[key][1] + _CategoryPriorYearYTD[key][2] + _CategoryPriorYearYTD[key][3] + _CategoryPriorYearYTD[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_RATIO_MTH(int Category)
        {
            return PL_RATIO_MTH(Category, _Default);
        }

        /// <summary>
        /// Same subtraction pattern as PL_CALC_MTH, applied to the ratio collection; PL_RATIO_YTD
        /// does the same on the ratio YTD collection.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_RATIO_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryRatio[key][1] - _CategoryRatio[key][2] - _CategoryRatio[key][3];
            }
            if (Category == 9)
            {
                return _CategoryRatio[key][1] - _CategoryRatio[key][2] - _CategoryRatio[key][3] - _CategoryRatio[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_RATIO_YTD(int Category)
        {
            return PL_RATIO_YTD(Category, _Default);
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PL_RATIO_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryRatioYTD[key][1] - _CategoryRatioYTD[key][2] - _CategoryRatioYTD[key][3];
            }
            if (Category == 9)
            {
                return _CategoryRatioYTD[key][1] - _CategoryRatioYTD[key][2] - _CategoryRatioYTD[key][3] - _CategoryRatioYTD[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BUDGET_CALC_MTH(int Category)
        {
            return BUDGET_CALC_MTH(Category, _Default);
        }

        /// <summary>
        /// Same subtraction pattern as PL_CALC_MTH on the budget collection; BUDGET_CALC_YTD uses
        /// the budget YTD collection.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BUDGET_CALC_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryBudget[key][1] - _CategoryBudget[key][2] - _CategoryBudget[key][3];
            }
            if (Category == 9)
            {
                return _CategoryBudget[key][1] - _CategoryBudget[key][2] - _CategoryBudget[key][3] - _CategoryBudget[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BUDGET_CALC_YTD(int Category)
        {
            return BUDGET_CALC_YTD(Category, _Default);
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double BUDGET_CALC_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryBudgetYTD[key][1] - _CategoryBudgetYTD[key][2] - _CategoryBudgetYTD[key][3];
            }
            if (Category == 9)
            {
                return _CategoryBudgetYTD[key][1] - _CategoryBudgetYTD[key][2] - _CategoryBudgetYTD[key][3] - _CategoryBudgetYTD[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PRIOR_YEAR_DISP_MTH(int Category)
        {
            return PRIOR_YEAR_DISP_MTH(Category, _Default);
        }

        /// <summary>
        /// Subtracts slots 2, 3 and, for category 9, 4 from slot 1 of the prior-year collection,
        /// unlike PY_PL_CALC_MTH, which adds them.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PRIOR_YEAR_DISP_MTH(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryPriorYear[key][1] - _CategoryPriorYear[key][2] - _CategoryPriorYear[key][3];
            }
            if (Category == 9)
            {
                return _CategoryPriorYear[key][1] - _CategoryPriorYear[key][2] - _CategoryPriorYear[key][3] - _CategoryPriorYear[key][4];
            }
            return 0;
        }

        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PRIOR_YEAR_DISP_YTD(int Category)
        {
            return PRIOR_YEAR_DISP_YTD(Category, _Default);
        }

        /// <summary>
        /// Same as PRIOR_YEAR_DISP_MTH, over the prior-year YTD collection.
        /// </summary>
        [NumericalSchemaDetails(NumericalSchema.Currency)]
        public double PRIOR_YEAR_DISP_YTD(int Category, object key)
        {
            ConstructKeyBuckets(key, Category);
            if (Category == 3)
            {
                return _CategoryPriorYearYTD[key][1] - _CategoryPriorYearYTD[key][2] - _CategoryPriorYearYTD[key][3];
            }
            if (Category == 9)
            {
                return _CategoryPriorYearYTD[key][1] - _CategoryPriorYearYTD[key][2] - _CategoryPriorYearYTD[key][3] - _CategoryPriorYearYTD[key][4];
            }
            return 0;
        }
        #endregion
    }
}
