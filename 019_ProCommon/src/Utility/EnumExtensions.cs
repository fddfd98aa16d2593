/*
 * Reads attributes on enum members by reflecting on the field named by the value's ToString,
 * falling back to that name when no Description or EnumMember attribute is present. It also tests
 * flag overlap through a ulong cast.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Pro.Common.Operations;

namespace Pro.Common.Utility
{
    public static class EnumExtensions
    {
        public static IEnumerable<string> GetDescriptions<TEnum>(this IEnumerable<TEnum> value) where TEnum : Enum => value.Select(v=>v.GetEnumDescription()).Where(v=>v!=null);
        public static string GetEnumDescription<TEnum>(this TEnum value) where TEnum : Enum => value.GetAttribute<TEnum, DescriptionAttribute>()?.Description ?? value.ToString();
        public static string GetEnumMemberValue<TEnum>(this TEnum value) where TEnum : Enum => value.GetAttribute<TEnum, EnumMemberAttribute>()?.Value ?? value.ToString();
        /// <summary>
        /// A combined flags value or an undefined number has no matching field name, so GetField
        /// returns null and the result is an empty sequence.
        /// </summary>
        public static IEnumerable<TAttribute> GetAttributes<TEnum, TAttribute>(this TEnum value) where TEnum : Enum where TAttribute : Attribute => value.GetType().GetField(value.ToString())?.GetCustomAttributes<TAttribute>() ?? Enumerable.Empty<TAttribute>();
        public static TAttribute GetAttribute<TEnum, TAttribute>(this TEnum value) where TEnum : Enum where TAttribute : Attribute => value.GetAttributes<TEnum, TAttribute>().FirstOrDefault();
        /// <summary>
        /// Returns true when at least one bit is set in both values, so zero flags always gives
        /// false.
        /// </summary>
        public static bool AnyFlags<TEnum>(this TEnum value, TEnum flags) => (value.Cast<ulong, TEnum>() & flags.Cast<ulong, TEnum>()) != 0;
    }
}
