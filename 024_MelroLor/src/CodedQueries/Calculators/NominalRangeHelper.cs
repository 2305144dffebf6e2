using System;

namespace MelroLor.CodedQueries.Calculators
{
    /// <summary>Whether a nominal code lies in a chart-of-accounts range [low, high].</summary>
    public static class NominalRangeHelper
    {
        /// <summary>Codes of digits compare as numbers (so "999" is below "1000"); others compare as
        /// text. An empty or missing bound does not limit the range.</summary>
        public static bool IsInRange(string code, string low, string high)
        {
            if (string.IsNullOrEmpty(code)) return false;
            return (string.IsNullOrEmpty(low) || Compare(code, low) >= 0) && (string.IsNullOrEmpty(high) || Compare(code, high) <= 0);
        }

        private static int Compare(string a, string b)
        {
            if (long.TryParse(a.Trim(), out long x) && long.TryParse(b.Trim(), out long y)) return x.CompareTo(y);
            return string.CompareOrdinal(a.Trim(), b.Trim());
        }
    }
}
