// Stand-in for the accounts program's reporting (absent): registering the expression library 027 with the
// expression engine, evaluating report expressions as the engine does, and converting a legacy report with
// its data source's converter (016).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Sage.Expressions;

namespace AccountsHost
{
    public static partial class Verbs
    {
        /// <summary>registerexpressions: what the installer does through COM; prints the engine's library list.</summary>
        public static int RegisterExpressions(string[] args)
        {
            bool done = new Sage.Expressions.Line50.Registration().Register();
            foreach (RegisteredExpressionLibrary library in ExpressionLibraryRegistry.Current.Registered)
                Console.WriteLine(library.Filename + " " + library.Type);
            return done ? 0 : 1;
        }

        /// <summary>
        /// evaluate [TABLE.FIELD=value ...] [expression | @save | @restore ...]: evaluates each expression in turn
        /// with the registered libraries over the given fields; @save keeps the libraries' state, @restore puts it back.
        /// </summary>
        public static int Evaluate(string[] args)
        {
            var env = new ExpressionEnvironment();
            var engine = new ExpressionEngine(env);
            Dictionary<Type, object> saved = null;
            int result = 0;
            foreach (string arg in args)
            {
                Match field = Regex.Match(arg, @"^([A-Za-z_]\w*\.\w+)=(.*)$");
                if (field.Success)
                    env.Set(field.Groups[1].Value, FieldValue(field.Groups[2].Value));
                else if (arg == "@save")
                    saved = engine.SaveState();
                else if (arg == "@restore")
                    engine.RestoreState(saved);
                else
                    try
                    {
                        object value = engine.Evaluate(arg);
                        Console.WriteLine(arg + " = " + (value is DateTime d ? d.ToString("yyyy-MM-dd") : Convert.ToString(value, CultureInfo.InvariantCulture)));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(arg + " : " + e.GetType().Name + ": " + e.Message.Replace(Environment.NewLine, " "));
                        result = 1;
                    }
            }
            return result;
        }

        private static object FieldValue(string text)
        {
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            if (bool.TryParse(text, out bool b)) return b;
            return text;
        }

        /// <summary>convertreport in.report out.report: the engine's legacy-report conversion with the data source's converter.</summary>
        public static int ConvertReport(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: convertreport <in.report> <out.report>");
                return 2;
            }
            Sage.Reporting.Engine.ReportConversion.ConvertFile(args[0], args[1]);
            Console.WriteLine(args[1]);
            return 0;
        }
    }
}
