/*
 * Converts a month within a financial year to its calendar month and formats months as year-month
 * text.
 */
using System;

namespace MelroLor.CodedQueries.Helpers
{
    class DashboardDateHelper
    {
        public static string GetMonthString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM");
        }

        /// <summary>
        /// Example: financialYear Y, yearStartMonth 4 and zero-based month 9 give month 1 of year Y
        /// + 1.
        /// </summary>
        public static DateTime GetCalendarMonth(int financialYear, int yearStartMonth, int monthInFinancialYearZeroBased)
        {
            DateTime financialYearStart = new DateTime(financialYear, yearStartMonth, 1);
            return financialYearStart.AddMonths(monthInFinancialYearZeroBased);
        }
    }
}
