/*
 * COM-visible contract with one method, Register, which registers a function library and returns a
 * bool.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Expressions.Line50
{
	[ComVisible(true), Guid("5BAB6A12-7939-337F-AD5A-310E3BAA3ADA")]
	public interface IExpressionRegistration
	{
		bool Register();
	}
}
