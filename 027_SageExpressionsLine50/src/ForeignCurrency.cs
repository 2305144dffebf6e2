/*
 * Converts amounts using a rate in foreign units per base unit. Rates below 0.0000005, including
 * zero and negatives, return the amount unchanged, which also keeps ForeignToBase from dividing by
 * zero.
 */
using Sage.Expressions;
using System.Runtime.InteropServices;

namespace Sage.Expressions.Line50
{
    [Sage.Expressions.FunctionLibrary(FunctionLibraryOptions.Plugin)]
    [ComVisible(false)]
    public class ForeignCurrency
    {
        public static double BaseToForeign(double Rate, double BaseValue)
        {
            if (Rate < 0.0000005)
            {
                return BaseValue;
            }
            return BaseValue * Rate;
        }

        public static double ForeignToBase(double Rate, double ForeignValue)
        {
            if (Rate < 0.0000005)
            {
                return ForeignValue;
            }
            return ForeignValue / Rate;
        }
    }
}
