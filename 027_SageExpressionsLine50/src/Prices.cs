/*
 * Price calculation functions driven by a pricing method number, a method value, cost and sales
 * prices and an exchange rate. CalculatePrice converts the base cost and sales prices to foreign
 * currency, rounds them to iDP decimals and passes them to GetPrice, which applies the method in
 * GetPriceUnrounded and rounds the result. CalculateCustomerListPrice wraps CalculatePrice and
 * converts the results it leaves in base currency. Static prices skip the method entirely.
 */
using System;
using System.Runtime.InteropServices;


namespace Sage.Expressions.Line50
{
    [FunctionLibraryAttribute(FunctionLibraryOptions.None), ComVisible(false)]
    public  class Prices
    {
        [ComVisible(false)]
        public enum PricingMethod : int
        {
            /// <summary>
            /// PL_FIXED is 0 and PL_MAX is 7; CalculateCustomerListPrice treats any number at or
            /// past PL_MAX as outside the methods.
            /// </summary>
            PL_FIXED,
            PL_STANDARD,
            PL_DECPERCENT,
            PL_DECVALUE,
            PL_MARKUPCOST,
            PL_MARKUPVALUE,
            PL_MARKUPSALES,
            PL_MAX
        };

        [ComVisible(false)]
        private double GetPrice(int iType, double value, double Cost, double Sales, int iDP, Rounder rounder)
        {
            double dPrice = GetPriceUnrounded((PricingMethod)iType, value, Cost, Sales, iDP);
            // Fixed prices get plain rounding to iDP decimals rather than the Rounder, so they are
            // never moved to a multiple.
            if(iType != (int)PricingMethod.PL_FIXED)
                return rounder.Round(dPrice);
            else
                return Math.Round(dPrice, iDP);
        }

        [ComVisible(false)]
        private double GetPriceUnrounded(Prices.PricingMethod iType, double Value, double Cost, double Sales, int DP)
        {
            switch (iType)
            {
                case PricingMethod.PL_FIXED:
                    return Value;
                case PricingMethod.PL_STANDARD:
                    return Sales;
                case PricingMethod.PL_DECPERCENT:
                    // Example: Sales 200 and Value 10 give 200 * 0.9 = 180.
                    return Sales * (1 - Value/100);
                case PricingMethod.PL_DECVALUE:
                    double price = Sales - Value;
                    // A reduction larger than the sales price is clamped, e.g. Sales 50 and Value
                    // 80 give 0, not -30.
                    if (price < 0)
                    {
                        price = 0;
                    }
                    return price;
                case PricingMethod.PL_MARKUPCOST:
                    // Example: Cost 40 and Value 25 give 40 * 1.25 = 50.
                    return Cost * (1 + Value/100);
                case PricingMethod.PL_MARKUPVALUE:
                    return Cost + Value;
                case PricingMethod.PL_MARKUPSALES:
                    return Sales * (1 + Value/100);
                // Any number outside the enum, including PL_MAX, returns Value as a fixed price
                // does, yet still goes through the Rounder in GetPrice.
                default:
                {
                    return Value;
                }
            }
        }

        public double CalculateCustomerListPrice(int iType, double value, double ExchangeRate, double PurchasePrice, double SalesPrice, 
			bool bHasStaticPrices, double StaticPrice, int iDP, bool ConvertCurrency, Rounder rounder)
        {
            // Rates below 5e-07, including zero and negative rates, are replaced by 1;
            // CalculatePrice applies the same rule to the rate it receives.
            if (ExchangeRate < 5e-07)
                ExchangeRate = 1;

            double bottomLine = CalculatePrice(iType, value, ExchangeRate, PurchasePrice, SalesPrice,
				bHasStaticPrices, StaticPrice, iDP, rounder);
            
			// Converts the final price from base to foreign currency when CalculatePrice has not
			// already done so (static prices, and the value PL_FIXED or an unknown method returns), so the
			// result is in the customer's currency.
			if (ConvertCurrency && (bHasStaticPrices || iType <= (int)PricingMethod.PL_FIXED || iType >= (int)PricingMethod.PL_MAX))
                return Math.Round(ForeignCurrency.BaseToForeign(ExchangeRate, bottomLine), iDP); 
            else 
                return bottomLine;
        }

        public double CalculatePrice(int iType, double dfValue, double dfExchangeRate, double dfPurchasePrice, 
			double dfSalesPrice, bool bHasStaticPrices, double StaticPrice, int iDP, Rounder rounder)
        {
            if (dfExchangeRate < 5e-07)
                dfExchangeRate = 1;

            if (bHasStaticPrices == false)
            {
                double ForeignPurchasePrice = Math.Round(ForeignCurrency.BaseToForeign(dfExchangeRate, dfPurchasePrice), iDP);
                double ForeignSalesPrice = Math.Round(ForeignCurrency.BaseToForeign(dfExchangeRate, dfSalesPrice), iDP);
                return GetPrice(iType, dfValue, ForeignPurchasePrice, ForeignSalesPrice, iDP, rounder);
            }
            else
            {
                // Static prices are returned as given, with no method, conversion or rounding
                // applied here.
                return StaticPrice;
            }
        }
    }


}
