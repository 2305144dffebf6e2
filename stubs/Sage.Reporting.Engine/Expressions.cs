// Stand-in for the vendor's expression engine (Sage.Expressions): the attributes and interfaces a function
// library is written against, the registry of library files, and an evaluator that finds the
// [FunctionLibrary] classes of the registered files and calls their functions, handing the environment in
// as the hidden first argument and saving/restoring the state of IRequiresExpressionState libraries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Sage.Expressions
{
    public enum FunctionLibraryOptions { None, Plugin, Internal }

    public enum NumericalSchema { Currency }

    [AttributeUsage(AttributeTargets.Class)]
    public class FunctionLibraryAttribute : Attribute
    {
        public FunctionLibraryAttribute(FunctionLibraryOptions options) { Options = options; }
        public FunctionLibraryOptions Options { get; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RequiredFieldAttribute : Attribute
    {
        public RequiredFieldAttribute(string field) { Field = field; }
        public string Field { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class NumericalSchemaDetailsAttribute : Attribute
    {
        public NumericalSchemaDetailsAttribute(int decimalPlaces) { DecimalPlaces = decimalPlaces; }
        public NumericalSchemaDetailsAttribute(NumericalSchema schema) { Schema = schema; DecimalPlaces = 2; }
        public int DecimalPlaces { get; }
        public NumericalSchema? Schema { get; }
    }

    public interface IRequiresExpressionState
    {
        object State { get; set; }
    }

    public interface IExpressionField
    {
        object Value { get; }
    }

    public interface IExpressionFields
    {
        IExpressionField this[string name] { get; }
    }

    public interface IExpressionEnvironment
    {
        IExpressionFields Fields { get; }
    }

    /// <summary>The current record's fields by "TABLE.FIELD" name.</summary>
    public class ExpressionEnvironment : IExpressionEnvironment, IExpressionFields
    {
        private class Field : IExpressionField { public object Value { get; set; } }
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public IExpressionFields Fields => this;
        public void Set(string name, object value) { _values[name] = value; }

        public IExpressionField this[string name]
        {
            get
            {
                if (!_values.TryGetValue(name, out object value))
                    throw new KeyNotFoundException("No field " + name + " in the environment");
                return new Field { Value = value };
            }
        }
    }

    public class RegisteredExpressionLibrary
    {
        public string Filename { get; set; }
        /// <summary>The first function library of the file, null when the file does not load.</summary>
        public Type Type { get; set; }
    }

    /// <summary>
    /// The engine's list of function-library files, kept one path a line in a file: the one named by
    /// SAGE_EXPRESSION_REGISTRY, else Sage/Expressions/Libraries.txt under the local application data.
    /// </summary>
    public class ExpressionLibraryRegistry
    {
        public static ExpressionLibraryRegistry Current { get; } = new ExpressionLibraryRegistry();

        private static string StorePath =>
            Environment.GetEnvironmentVariable("SAGE_EXPRESSION_REGISTRY") is string p && p.Length > 0 ? p
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sage", "Expressions", "Libraries.txt");

        private static List<string> Read() =>
            File.Exists(StorePath) ? File.ReadAllLines(StorePath).Where(l => l.Trim().Length > 0).ToList() : new List<string>();

        private static void Write(IEnumerable<string> files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StorePath)));
            File.WriteAllLines(StorePath, files);
        }

        public IEnumerable<RegisteredExpressionLibrary> Registered =>
            Read().Select(f => new RegisteredExpressionLibrary { Filename = f, Type = LibraryTypes(f).FirstOrDefault() }).ToList();

        public void Register(string filename)
        {
            var files = Read();
            files.Add(filename);
            Write(files);
        }

        public void Unregister(string filename)
        {
            Write(Read().Where(f => !string.Equals(f, filename, StringComparison.OrdinalIgnoreCase)));
        }

        internal static IEnumerable<Type> LibraryTypes(string filename)
        {
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(filename).GetTypes();
            }
            catch (Exception e) when (e is IOException || e is BadImageFormatException || e is ReflectionTypeLoadException)
            {
                return new Type[0];
            }
            return types.Where(t => t.IsDefined(typeof(FunctionLibraryAttribute), false));
        }
    }

    /// <summary>
    /// Evaluates function-call expressions against an environment: literals (numbers, "strings", true,
    /// false), TABLE.FIELD references and calls, short (Round(...)) or qualified by the class
    /// (Sage.Expressions.Line50.CategoryHelper.Add(...)). One instance per library class serves every call.
    /// </summary>
    public class ExpressionEngine
    {
        private readonly IExpressionEnvironment _env;
        private readonly List<Type> _libraries;
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public ExpressionEngine(IExpressionEnvironment env)
            : this(env, ExpressionLibraryRegistry.Current.Registered.SelectMany(r => ExpressionLibraryRegistry.LibraryTypes(r.Filename)).Distinct())
        {
        }

        public ExpressionEngine(IExpressionEnvironment env, IEnumerable<Type> libraries)
        {
            _env = env;
            _libraries = libraries.ToList();
        }

        public IEnumerable<Type> Libraries => _libraries;

        /// <summary>A snapshot of every stateful library's state, for a later RestoreState.</summary>
        public Dictionary<Type, object> SaveState() =>
            _instances.Where(i => i.Value is IRequiresExpressionState)
                .ToDictionary(i => i.Key, i => ((IRequiresExpressionState)i.Value).State);

        public void RestoreState(Dictionary<Type, object> state)
        {
            foreach (var s in state)
                ((IRequiresExpressionState)_instances[s.Key]).State = s.Value;
        }

        public object Evaluate(string expression)
        {
            int pos = 0;
            object value = Parse(expression, ref pos);
            SkipSpace(expression, ref pos);
            if (pos != expression.Length)
                throw new FormatException("Unexpected '" + expression.Substring(pos) + "' in " + expression);
            return value;
        }

        private static void SkipSpace(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        private object Parse(string s, ref int pos)
        {
            SkipSpace(s, ref pos);
            if (pos >= s.Length)
                throw new FormatException("Expression ends early: " + s);
            char c = s[pos];
            if (c == '"')
            {
                int end = s.IndexOf('"', pos + 1);
                if (end < 0) throw new FormatException("Unclosed string in " + s);
                string text = s.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return text;
            }
            if (char.IsDigit(c) || c == '-' || c == '.')
            {
                int start = pos++;
                while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.' || s[pos] == 'E' || s[pos] == 'e')) pos++;
                string number = s.Substring(start, pos - start);
                if (int.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int i)) return i;
                return double.Parse(number, CultureInfo.InvariantCulture);
            }
            if (char.IsLetter(c) || c == '_')
            {
                int start = pos;
                while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_' || s[pos] == '.')) pos++;
                string name = s.Substring(start, pos - start);
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == '(')
                {
                    pos++;
                    var args = new List<object>();
                    SkipSpace(s, ref pos);
                    if (pos < s.Length && s[pos] == ')')
                        pos++;
                    else
                        while (true)
                        {
                            args.Add(Parse(s, ref pos));
                            SkipSpace(s, ref pos);
                            if (pos >= s.Length) throw new FormatException("Unclosed call in " + s);
                            if (s[pos++] == ')') break;
                            if (s[pos - 1] != ',') throw new FormatException("Expected ',' in " + s);
                        }
                    return Call(name, args.ToArray());
                }
                if (string.Equals(name, "true", StringComparison.OrdinalIgnoreCase)) return true;
                if (string.Equals(name, "false", StringComparison.OrdinalIgnoreCase)) return false;
                return _env.Fields[name].Value;
            }
            throw new FormatException("Unexpected '" + c + "' in " + s);
        }

        private object Call(string name, object[] args)
        {
            int dot = name.LastIndexOf('.');
            string typeName = dot < 0 ? null : name.Substring(0, dot);
            string method = name.Substring(dot + 1);
            foreach (Type type in _libraries.Where(t => typeName == null || t.FullName == typeName || t.Name == typeName))
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(m => m.Name == method))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    bool wantsEnv = ps.Length > 0 && ps[0].ParameterType == typeof(IExpressionEnvironment);
                    object[] given = wantsEnv ? new object[] { _env }.Concat(args).ToArray() : args;
                    if (ps.Length != given.Length || !TryConvert(ps, given, out object[] converted))
                        continue;
                    object target = m.IsStatic ? null : Instance(type);
                    try
                    {
                        return m.Invoke(target, converted);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException("No function " + name + " taking " + args.Length + " arguments");
        }

        private object Instance(Type type)
        {
            if (!_instances.TryGetValue(type, out object instance))
                _instances[type] = instance = Activator.CreateInstance(type, true);
            return instance;
        }

        private static bool TryConvert(ParameterInfo[] ps, object[] given, out object[] converted)
        {
            converted = new object[given.Length];
            for (int i = 0; i < given.Length; i++)
            {
                Type want = ps[i].ParameterType;
                if (given[i] == null || want.IsInstanceOfType(given[i]))
                    converted[i] = given[i];
                else if (typeof(IConvertible).IsAssignableFrom(want) && given[i] is IConvertible && !(given[i] is string && want != typeof(string) && want != typeof(DateTime)))
                    converted[i] = Convert.ChangeType(given[i], want, CultureInfo.InvariantCulture);
                else
                    return false;
            }
            return true;
        }
    }
}
