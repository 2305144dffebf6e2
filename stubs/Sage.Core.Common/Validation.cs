// Stand-in for the vendor's core validation helpers (Sage.Core.Common.Validation): they make the values a
// query sends out safe to send: text without control or non-character code points, JSON kept as JSON, and
// values limited to plain data types.
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.Core.Common.Validation
{
    public static class StringHelper
    {
        /// <summary>Drops control characters (tab, line feed and carriage return stay), lone surrogates
        /// and the non-characters U+FFFE/U+FFFF.</summary>
        public static string ToExtendedSafeText(string value)
        {
            if (value == null) return null;
            var builder = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (char.IsHighSurrogate(c) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]))
                {
                    builder.Append(c).Append(value[++i]);
                    continue;
                }
                if (char.IsSurrogate(c) || c == '\uFFFE' || c == '\uFFFF') continue;
                if (char.IsControl(c) && c != '\t' && c != '\n' && c != '\r') continue;
                builder.Append(c);
            }
            return builder.ToString();
        }
    }

    public static class JsonHelper
    {
        /// <summary>True for text that is a JSON object or array.</summary>
        public static bool IsJson(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            string text = value.Trim();
            if (!(text.StartsWith("{") && text.EndsWith("}")) && !(text.StartsWith("[") && text.EndsWith("]"))) return false;
            try
            {
                JToken.Parse(text);
                return true;
            }
            catch (JsonReaderException)
            {
                return false;
            }
        }

        /// <summary>The same JSON, compact, with every string cleaned as text.</summary>
        public static string ToExtendedSafeJson(string value)
        {
            var token = JToken.Parse(value);
            var all = new[] { token }.Concat((token as JContainer)?.Descendants() ?? Enumerable.Empty<JToken>()).ToList();
            foreach (var v in all.OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
                v.Value = StringHelper.ToExtendedSafeText((string)v.Value);
            foreach (var p in all.OfType<JProperty>().ToList())
            {
                string name = StringHelper.ToExtendedSafeText(p.Name);
                if (name != p.Name) p.Replace(new JProperty(name, p.Value));
            }
            return token.ToString(Formatting.None);
        }
    }

    public static class ValueHelper
    {
        /// <summary>Numbers, booleans, dates and null pass; a char or Guid becomes text; anything else
        /// becomes its cleaned text.</summary>
        public static object ToSafeValue(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case bool _:
                case byte _:
                case short _:
                case int _:
                case long _:
                case float _:
                case double _:
                case decimal _:
                case DateTime _:
                    return value;
                default:
                    return StringHelper.ToExtendedSafeText(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
