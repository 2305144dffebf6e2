/*
 * Returns the text of an enum member's DescriptionAttribute, or the member's name when it has
 * none.
 */
using System;
using System.ComponentModel;

namespace Sage.PI.Client.Extensions {
    internal static class EnumExtensions {
        public static string GetDescription(this Enum e) {
            var name = e.ToString();
            var type = e.GetType();
            var items = type.GetMember(name);
            // A combined flags value has a name like "A, B" that matches no member, so that name
            // is returned unchanged.
            if (items != null && items.Length > 0) {
                var attributes = items[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes != null && attributes.Length > 0) {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }
            }
            return name;
        }
    }
}
