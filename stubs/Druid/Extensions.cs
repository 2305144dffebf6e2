// Stand-in for Druid.Core.Extensions: an enum value's [Description] text.
using System;
using System.ComponentModel;

namespace Druid.Core.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>The value's [Description] text, else its name (or its number when it has none).</summary>
        public static string GetEnumDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field == null ? null
                : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description?.Description ?? value.ToString();
        }
    }
}
