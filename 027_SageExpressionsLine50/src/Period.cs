/*
 * Period-based expression functions for the ledger, each reading values from the caller's
 * IExpressionEnvironment field collection. DateFromPeriod turns a period number into a calendar
 * date counted from the company's start month, and the three-argument form delegates to the
 * four-argument one. PeriodAggregate and PeriodValue build field names by appending a period
 * number to a prefix, then sum or return those numeric field values. The class holds no state, so
 * calls may come in any order.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Expressions.Line50
{
	[FunctionLibraryAttribute(FunctionLibraryOptions.None), ComVisible(false)]
	public  class Period
	{
	    [RequiredFieldAttribute("COMPANY.FINANCIAL_YEAR")]
		[RequiredFieldAttribute("COMPANY.START_MONTH")]
	    public DateTime DateFromPeriod(IExpressionEnvironment env, int Period) 
	    {
	        // Builds the first day of the start month in the year held by COMPANY.FINANCIAL_YEAR;
	        // a year or month outside DateTime's range makes the constructor throw.
	        DateTime FinYearEnd = new DateTime(Convert.ToInt32(env.Fields["COMPANY.FINANCIAL_YEAR"].Value), Convert.ToInt32(env.Fields["COMPANY.START_MONTH"].Value), 1);
            // Only periods 1 to 12 are accepted here; unlike the four-argument overload, 0 and 13
            // are rejected.
            if (0 < Period && Period < 13)
            {
                // Period 1 is the start month itself, hence Period - 1; AddMonths carries into the
                // next year, e.g. start month 10 and period 5 give the first of month 2 of the
                // following year.
                FinYearEnd = FinYearEnd.AddMonths(Period - 1);
                return FinYearEnd;
            }

	        throw new ArgumentOutOfRangeException("Period must be between 1 and 12");
	    }

	    [RequiredFieldAttribute("COMPANY.START_MONTH")]
        public DateTime DateFromPeriod(IExpressionEnvironment env, int Period, int Year, bool MonthEnd)
        {
            // The year comes from the Year argument, and only the start month is read from the
            // environment.
            DateTime dtPeriod = new DateTime(Year, Convert.ToInt32(env.Fields["COMPANY.START_MONTH"].Value), 1);
            if (!(0 < Period && Period < 13))
            {
                // Periods 0 and 13 ignore the start month, Year and MonthEnd, and return fixed
                // early and late boundary dates.
                if (Period == 0)
                {
                    // period 0 should work also
                    return new DateTime(1980, 1, 1);
                }
                else if (Period == 13)
                {
                    // Period 13 should work also
                    return new DateTime(2099, 12, 31);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Period must be between 0 and 13");
                }
            }

            // Example: start month 4 and Period 3 give the first of month 6 of Year.
            dtPeriod = dtPeriod.AddMonths(Period - 1);
            if (MonthEnd == true)
            {
                // Add to next month and minus 1 day thus we have the last day of current month
                dtPeriod = dtPeriod.AddMonths(1);
                // Continuing the example, the first of month 7 minus one day is the last day of
                // month 6, whatever that month's length.
                dtPeriod = dtPeriod.AddDays(-1);
            }

            return dtPeriod;
        }

	    [RequiredFieldAttribute("COMPANY.START_MONTH")]
        public DateTime DateFromPeriod(IExpressionEnvironment env, int Period, int Year)
        {
            return DateFromPeriod(env, Period, Year, false);
        }
	
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH1")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH2")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH3")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH4")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH5")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH6")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH7")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH8")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH9")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH10")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH11")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH12")]
        
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_BF")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH1")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH2")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH3")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH4")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH5")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH6")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH7")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH8")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH9")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH10")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH11")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH12")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_FUTURE")]
       
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH1")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH2")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH3")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH4")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH5")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH6")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH7")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH8")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH9")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH10")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH11")]
        [RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH12")]
   
		[NumericalSchemaDetailsAttribute(2)]
		public double PeriodAggregate(IExpressionEnvironment env, string Prefix, int From, int To)
		{
			// Running total; stays 0 when no field is read, e.g. From greater than To with neither
			// boundary case applying.
			double dblValue = 0;
			// Period 0 stands for the brought-forward figure, read from a separate _BF field
			// rather than Prefix + 0.
			if (From == 0)
			{
				// Prior-year and budget prefixes have no brought-forward field, so for them period
				// 0 adds nothing and is just skipped.
				string fieldName = "";
				// period zero 
				if (!Prefix.Contains("PRIOR_YR_MTH") && !Prefix.Contains("BUDGET_MTH"))
				{
					// balance brought forward 
					if (Prefix.EndsWith("_MTH"))
					{
						fieldName = Prefix;
						// Replace changes every _MTH occurrence, e.g. NOMINAL_LEDGER.BALANCE_MTH
						// becomes NOMINAL_LEDGER.BALANCE_BF; a prefix without that suffix gets _BF
						// appended.
						fieldName = fieldName.Replace("_MTH", "_BF");
					}
					else
					{
						fieldName = Prefix + "_BF";	
					}
					dblValue += Convert.ToDouble(env.Fields[fieldName].Value);
				}
				// Moves the start past 0 so the loop never reads a field named Prefix + 0.
				From++;
			}
            // Period 13 mirrors period 0 at the other end, reading a _FUTURE field under the same
            // prefix rules.
            if (To == 13)
            {
                string fieldName = "";
                // period 13 
                if (!Prefix.Contains("PRIOR_YR_MTH") && !Prefix.Contains("BUDGET_MTH"))
                {
                    // future balance 
                    if (Prefix.EndsWith("_MTH"))
                    {
                        fieldName = Prefix;
                        fieldName = fieldName.Replace("_MTH", "_FUTURE");
                    }
                    else
                    {
                        fieldName = Prefix + "_FUTURE";
                    }
                    dblValue += Convert.ToDouble(env.Fields[fieldName].Value);
                }
                // Pulls the end back to 12 so the loop never reads Prefix + 13.
                To--;
            }
			// Example: Prefix NOMINAL_LEDGER.BALANCE_MTH, From 0, To 13 sums BALANCE_BF,
			// BALANCE_MTH1 to BALANCE_MTH12 and BALANCE_FUTURE; a BUDGET_MTH prefix over that
			// range sums only the twelve monthly fields.
			for (int i = From; i <= To; i++)
			{
				// The number is appended with no separator, so the prefix must already end with
				// the text before it, such as _MTH.
				string fieldName = Prefix + i;
				dblValue += Convert.ToDouble(env.Fields[fieldName].Value);
			}
			return dblValue;
		}

		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH1")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH2")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH3")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH4")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH5")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH6")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH7")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH8")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH9")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH10")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH11")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.PRIOR_YR_MTH12")]
       
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH1")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH2")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH3")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH4")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH5")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH6")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH7")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH8")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH9")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH10")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH11")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BALANCE_MTH12")]

		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH1")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH2")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH3")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH4")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH5")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH6")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH7")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH8")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH9")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH10")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH11")]
		[RequiredFieldAttribute("NOMINAL_LEDGER.BUDGET_MTH12")]
   
		[NumericalSchemaDetailsAttribute(2)]
		public double PeriodValue(IExpressionEnvironment env, string Prefix, int PeriodID)
		{
			// Reads one field, Prefix followed by PeriodID, with no range check and no special
			// handling of 0 or 13.
			string fieldName = Prefix + PeriodID;
			return Convert.ToDouble(env.Fields[fieldName].Value);
		}
	}
}
