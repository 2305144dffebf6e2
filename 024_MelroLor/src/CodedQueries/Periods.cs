/*
 * Produces accounting-period rows for the current financial year and the four before it, plus
 * brought-forward rows. Periods.OnRun wraps a union query in a projection. The union builds one
 * calculating query per year offset over the raw query named periodRaw, each with fresh
 * calculators that turn the raw period id, description and current financial year into an id, a
 * name, and start and end dates. A further calculating query over the same raw rows adds a bfFlag
 * column, and RemoveNonBroughtForwardPeriods keeps only the flagged rows. Those rows are then
 * projected and join the union. The date calculators carry state from row to row, relying on
 * months arriving in their order of occurrence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries
{
    public class Periods : CodedQuery
    {
        private const string QueryName = "period";
        /// <summary>
        /// This is the count of year offsets that UnionPeriods generates: offsets 0 to 4, running
        /// from the current financial year back to four years before it.
        /// </summary>
        private const int NumFinancialYears = 5;

        public Periods() : base(QueryName)
        {

        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Custom;
        }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            // The union is given the Adapter here because its GetSources reads the extractor's
            // queries through it.
            var unionQuery = new UnionPeriods(NumFinancialYears);
            unionQuery.Adapter = Adapter;

            DataQuery projectPeriods = new ProjectPeriods(QueryName, unionQuery);
            projectPeriods.Adapter = Adapter;

            return projectPeriods.Run(context, stateBefore);
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.None;
        }
    }

    public class UnionPeriods : UnionDataQuery
    {
        private const string QueryName = "unionPeriods";
        private int _numFinancialYears;

        public UnionPeriods(int numFinancialYears)
        {
            _numFinancialYears = numFinancialYears;
        }

        protected override IEnumerable<UnionSource> GetSources()
        {
            // Every source reads the same periodRaw query; First throws InvalidOperationException
            // if no query has that name.
            IEnumerable<IDataQuery> queries = Adapter.GetExtractor().GetQueries();
            List<UnionSource> sources = new List<UnionSource>();

            for (int yearOffset = 0; yearOffset < _numFinancialYears; yearOffset++)
            {
                // A new set of calculators is created for each offset because DateCalculator
                // accumulates year bounds and month order across the rows it sees, and one shared
                // instance would carry one year's state into the next.
                Dictionary<string, object> calculatedValues = new Dictionary<string, object>()
                {
                    { "id", new PeriodIdCalculator(yearOffset) },
                    { "name", new NameCalculator(yearOffset) },
                    { "start", new DateCalculator(DateCalculator.DateType.Start, yearOffset) },
                    { "end", new DateCalculator(DateCalculator.DateType.End, yearOffset) },
                };

                // Each source is named after its offset; for example, period2 is the source two
                // years back.
                CalculatingDataQuery periodQuery = new CalculatingDataQuery($"period{yearOffset}",
                    queries.First(q => q.Name == "periodRaw"), calculatedValues);

                sources.Add(new UnionSource(periodQuery));
            }

            // Brought-forward rows use offset 0, so their ids and names carry the current
            // financial year, and the extra bfFlag column marks which raw rows qualify.
            Dictionary<string, object> bfCalculatedValues = new Dictionary<string, object>()
                {
                    { "id", new BfPeriodIdCalculator() },
                    { "name", new BfNameCalculator() },
                    { "start", new BfDateCalculator(DateCalculator.DateType.Start) },
                    { "end", new BfDateCalculator(DateCalculator.DateType.End) },
                    { "bfFlag", new BfFlagCalculator() },
                };

            // The filter keeps only the rows whose calculated bfFlag is true; the {0}
            // interpolation yields the name period0bf.
            RemoveNonBroughtForwardPeriods bfQuery =
                new RemoveNonBroughtForwardPeriods(new CalculatingDataQuery($"period{0}bf", queries.First(q => q.Name == "periodRaw"), bfCalculatedValues));

            // The projection wraps the filtered rows so that the whole brought-forward branch
            // joins the union as one source.
            DataQuery bfProjection = new ProjectPeriods("Brought Forward", bfQuery);

            sources.Add(new UnionSource(bfProjection));

            return sources;
        }

        protected override string OnGetName()
        {
            return QueryName;
        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Custom;
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            return DataQueryCapabilities.None;
        }

        private class PeriodIdCalculator : CalculatingDataQuery.Calculator
        {
            int _yearOffset;

            /// <summary>
            /// periodId and currentFinancialYear arrive in that order as inputValues[0] and
            /// inputValues[1].
            /// </summary>
            public PeriodIdCalculator(int yearOffset) : base(new[] { "periodId", "currentFinancialYear" }, typeof(string))
            {
                _yearOffset = yearOffset;
            }

            protected override object OnDoCalculation(object[] inputValues)
            {
                object sageId = inputValues[0];
                // For example, periodId 3, current year 2020 and offset 2 give (2018,3), so the
                // same raw period yields a distinct id in each year's copy.
                string finYear = (Convert.ToInt32(inputValues[1]) - _yearOffset).ToString();

                return $"({finYear},{sageId})";
            }
        }

        private class NameCalculator : CalculatingDataQuery.Calculator
        {
            int _yearOffset;

            public NameCalculator(int yearOffset) : base(new[] { "desc", "currentFinancialYear" }, typeof(string))
            {
                _yearOffset = yearOffset;
            }

            protected override object OnDoCalculation(object[] inputValues)
            {
                string description = inputValues[0] as string;
                string finYear = (Convert.ToInt32(inputValues[1]) - _yearOffset).ToString();

                // A description containing Complete is treated as the whole-year period and
                // renamed with the year alone; for example, offset 1 from 2020 gives Financial
                // Year 2019.
                if (IsFinancialYearPeriod(description))
                {
                    return $"Financial Year {finYear}";
                }

                // Otherwise the last four characters are dropped and the offset year appended, so
                // each year's copy names its own year. A description shorter than four characters
                // makes Substring throw ArgumentOutOfRangeException.
                description = description.Substring(0, description.Length - 4);

                return $"{description}{finYear}"; // Removes a date (e.g. " 2016")
            }

            private bool IsFinancialYearPeriod(string description)
            {
                return description.Contains("Complete");
            }
        }

        private class DateCalculator : CalculatingDataQuery.Calculator
        {
            public enum DateType
            {
                Start,
                End
            }

            /// <summary>
            /// The date type is readable by subclasses so that BfDateCalculator can switch on it
            /// after reusing the base calculation.
            /// </summary>
            public DateType _dateType { get; private set; }
            int _yearOffset;
            /// <summary>
            /// Months are matched by substring in list order, so a description naming two months
            /// takes the one listed first.
            /// </summary>
            List<string> _months = new List<string> { "January", "February", "March", "April", "May", "June", "July", "August", "September",
                    "October", "November", "December" };

            public DateCalculator(DateType dateType, int yearOffset) : base(new[] { "desc", "currentFinancialYear" }, typeof(DateTime))
            {
                _dateType = dateType;
                _yearOffset = yearOffset;
                // The bounds start at opposite extremes so that the first dated row replaces both
                // of them.
                YearStart = DateTime.MaxValue;
                YearEnd = DateTime.MinValue;
                LastMonthCalculated = 0;
                HasReachedNewCalendarYear = false;
            }

            /// <summary>
            /// The start of the financial year, updated as each period is calculated.
            /// </summary>
            public DateTime YearStart { get; private set; }

            /// <summary>
            /// The end of the financial year, updated as each period is calculated.
            /// </summary>
            public DateTime YearEnd { get; private set; }

            /// <summary>
            /// LastMonthCalculated and HasReachedNewCalendarYear carry state between rows and are
            /// never reset after construction, so each instance follows a single sequence of rows.
            /// </summary>
            private int LastMonthCalculated { get; set; }

            private bool HasReachedNewCalendarYear { get; set; }

            protected override object OnDoCalculation(object[] inputValues)
            {
                // Brought-forward periods are not handled here -- these are calculated in BfDateCalculator.

                string description = inputValues[0] as string;
                int finYear = Convert.ToInt32(inputValues[1]) - _yearOffset;

                int numericalMonth = 0;
                for (int idx = 0; idx < _months.Count; ++idx)
                {
                    if (description.Contains(_months[idx]))
                    {
                        numericalMonth = idx + 1;
                        break;
                    }
                }

                // A row with no month name returns the bounds gathered from earlier dated rows
                // seen by this instance; before any dated row these are still DateTime.MaxValue or
                // DateTime.MinValue.
                if (numericalMonth == 0)
                {
                    // This is triggered with the "Complete" periods that have no date.
                    return _dateType == DateType.Start ? YearStart : YearEnd;
                }

                // Calculates the year used for the date construction.
                // Since the months are processed in order of occurrence, a sense of the
                // calendar should be able to be maintained.
                int calendarYear = GetCalendarYear(numericalMonth, finYear);

                var date = new DateTime(calendarYear, numericalMonth, 1);

                // Both bounds are updated whatever the date type, so a Start instance also tracks
                // YearEnd and an End instance also tracks YearStart; the no-month branch and
                // BfDateCalculator rely on this.
                YearStart = date < YearStart ? date : YearStart;

                var endDate = new DateTime(calendarYear, numericalMonth, DateTime.DaysInMonth(calendarYear, numericalMonth));

                // Done here so this can also update along the way without effecting the result of the query
                YearEnd = endDate > YearEnd ? endDate : YearEnd;

                if (_dateType == DateType.Start)
                {
                    return date;
                }

                // End dates fall on the last day of the month; for example, February gives the
                // 28th in 2021 and the 29th in 2020.
                date = new DateTime(calendarYear, numericalMonth, DateTime.DaysInMonth(calendarYear, numericalMonth));

                return date;
            }

            /// <summary>
            /// Calculates the calendar year of a particular month, dependent on whether that
            /// month is chronologically greater than the previous month processed. Since the
            /// months are processed in order, an emulation of the calendar in which the
            /// trader's financial year is stored shouldn't be too complicated.
            /// </summary>
            private int GetCalendarYear(int month, int financialYear)
            {
                // For example, with rows running April to March and financial year 2020, April (4)
                // through December (12) stay in 2020. January (1 < 12) then sets the flag, so
                // January to March become 2021. Once set, the flag stays on for every later row.
                if (month < LastMonthCalculated)
                {
                    HasReachedNewCalendarYear = true;
                }

                LastMonthCalculated = month;

                return HasReachedNewCalendarYear ? financialYear + 1 : financialYear;
            }
        }

        private class BfPeriodIdCalculator : PeriodIdCalculator
        {
            /// <summary>
            /// base(0) keeps the inherited inputs, periodId then currentFinancialYear, but the
            /// offset goes unused because OnDoCalculation is replaced.
            /// </summary>
            public BfPeriodIdCalculator() : base(0) { }

            protected override object OnDoCalculation(object[] inputValues)
            {
                //BF should follow format as other periods id with financial year.
                //financial year is obtained as string.
                string finYear = inputValues[1].ToString();

                // The raw period id is replaced by 0; for example, current year 2020 gives
                // (2020,0).
                return $"({finYear},0)";
            }
        }

        private class BfDateCalculator : DateCalculator
        {
            public BfDateCalculator(DateType dateType) : base(dateType, 0) { }

            protected override object OnDoCalculation(object[] inputValues)
            {
                // The base call runs only to update YearStart and YearEnd from this row, and the
                // date it returns is discarded.
                base.OnDoCalculation(inputValues);

                switch (_dateType)
                {
                    case DateType.Start:
                        // The brought-forward period opens at DateTime.MinValue.
                        return DateTime.MinValue;
                    case DateType.End:
                    default:
                        // The period ends the day before the earliest month start this instance
                        // has seen; for example, a first month of April 2020 gives 2020-03-31.
                        // Until a dated row has been processed, YearStart is still MaxValue, so
                        // the result is the day before DateTime.MaxValue.
                        return YearStart.Subtract(new TimeSpan(1, 0, 0, 0));
                }
            }
        }

        private class BfNameCalculator : NameCalculator
        {
            public BfNameCalculator() : base(0)
            {
            }

            protected override object OnDoCalculation(object[] inputValues)
            {
                //BF should follow format as other periods name with financial year. "Brought Forward {0}",
                //financial year is obtained as string.
                string finYear = inputValues[1].ToString();

                return $"Brought Forward {finYear}";
            }
        }

        private class BfFlagCalculator : CalculatingDataQuery.Calculator
        {
            public BfFlagCalculator() : base(new[] { "periodId" }, typeof(Boolean)) { }

            protected override object OnDoCalculation(object[] inputValues)
            {

                // Only rows whose periodId converts to 13 get true, and
                // RemoveNonBroughtForwardPeriods keeps just those rows.
                int bfPeriodID = 13;

                return Convert.ToInt32(inputValues[0]) == bfPeriodID;

            }
        }
    }

    public class RemoveNonBroughtForwardPeriods : RemoveMatchingRowsQuery
    {
        /// <summary>
        /// This caches the column index of bfFlag and stays -1 until the column is found; the cache
        /// assumes that every schema passed in has the same layout.
        /// </summary>
        private int _bfFlagIndex = -1;
        public RemoveNonBroughtForwardPeriods(DataQuery sourceQuery) : base(sourceQuery)
        {
        }

        protected override bool OnShouldAddRow(ObjectSchema schema, object[] values)
        {
            int bfFlagIndex = GetBfFlagIndex(schema);

            // A row is added only when its bfFlag converts to true, so the rows that survive are
            // the flagged ones.
            return Convert.ToBoolean(values[bfFlagIndex]);
        }

        private int GetBfFlagIndex(ObjectSchema schema)
        {
            // If no property is named bfFlag, the search repeats on every call and returns -1,
            // which makes values[-1] throw IndexOutOfRangeException.
            if (_bfFlagIndex == -1)
            {
                for (int i = 0; i < schema.Properties.Length; i++)
                {
                    if (schema.Properties[i].Name == "bfFlag")
                    {
                        _bfFlagIndex = i;
                        break;
                    }
                }
            }
            return _bfFlagIndex;
        }
    }
}
