/*
 * Keeps a running double total: Add adds a value and returns the new total, Value reads it, Reset
 * sets it back to zero, and State lets the expression host read and replace that total.
 */
using System;
using Sage.Expressions;
using System.Runtime.InteropServices;

namespace Sage.Expressions.Line50
{
    [ Sage.Expressions.FunctionLibrary(FunctionLibraryOptions.Plugin) ]
    [ComVisible(false)]
    public class Accumulator : Sage.Expressions.IRequiresExpressionState
    {
        private double _val;

        public Accumulator()
        {
            _val = 0;
        }

        public double Add(double val)
        {
            _val += val;
            return _val;
        }


        public double Value()
        {
            return _val;
        }

        public void Reset()
        {
            _val = 0;
        }


        #region IRequiresExpressionState
        public object State
        {
            get
            {
                return _val;
            }
            set
            {
                _val = Convert.ToDouble(value);
            }
        }
        #endregion
    }
}
