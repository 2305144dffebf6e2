/*
 * Rounds values to a multiple in a chosen direction and then adds a fixed adjustment; instances
 * from CreateRounder are passed to Prices, whose GetPrice calls Round for every method except
 * PL_FIXED.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Expressions.Line50
{
	[FunctionLibraryAttribute(FunctionLibraryOptions.None), ComVisible(false)]
	public  class Rounder
	{
        [ComVisible(false)]
		public enum eMethod
		{
			DecimalPlaces,
			MultipleOf
		}

        [ComVisible(false)]
		public enum eDirection
		{
			Up,
			Nearest,
			Down
		}
        private eDirection _direction;
		private double _multipleOf;
		private double _adjustment;

		public static Rounder CreateRounder(int method, int direction, double multipleOf, double adjustment)
		{
			Rounder r = new Rounder();
			r._direction = (eDirection)direction;
			r._multipleOf = multipleOf;
			r._adjustment = adjustment;
			return r;
		}

		public double Round(double dfValue)
		{
			// A zero, negative or near-zero multiple turns rounding off and returns the value
			// unchanged, without the adjustment.
			if (5e-323 >= _multipleOf)
			{
                return dfValue;
			}
			else
            {
                double newValue = 0;
				// Example with multiple 0.05 and value 1.23: the ratio 24.6 becomes 25 for Up and
				// Nearest and 24 otherwise, giving 1.25 or 1.20 before the adjustment.
				decimal test = Convert.ToDecimal(dfValue / _multipleOf);
				if (_direction == eDirection.Up)
				{
					newValue = _adjustment + (_multipleOf * (Convert.ToDouble(Math.Ceiling(test))));			
				}
				else if (_direction == eDirection.Nearest)
				{
					newValue = _adjustment + (_multipleOf * (Convert.ToDouble(Math.Floor(test + (decimal)5/(decimal)10))));		 // .5
				}
				else
				{
					newValue = _adjustment + (_multipleOf * (Convert.ToDouble(Math.Floor(test))));		
				}
                return newValue;
            }
        }
	}
}
