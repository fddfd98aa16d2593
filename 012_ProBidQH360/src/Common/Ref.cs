/*
 * Reflection helpers that list a type's instance properties, pick one from such an array by name,
 * and reduce a type to its core type by stripping Nullable<>. GetCoreType relies on IsNullable to
 * decide whether a type needs unwrapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;


namespace Pro.BidQH360.Common
{
    public static class Ref
    {
        /// <summary>
        /// Returns public and non-public instance properties, so private and protected ones are
        /// included but static ones are not.
        /// </summary>
        public static PropertyInfo[] GetPropertyInfos<T>()
        {
            return typeof(T).GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        }
        public static PropertyInfo FindPropertyInfo(PropertyInfo[] piArr, string piName)
        {
            if (piArr != null)
            {
                // Matching ignores case by lowering both names, and the first match in array order
                // is returned.
                var list = piArr.Where(c => c.Name.ToLower() == piName.ToLower());
                if (list != null)
                {
                    var ls = list.ToList();
                    if (ls != null && ls.Count > 0)
                    {
                        return ls[0];
                    }
                }
            }
            return null;
        }
        public static PropertyInfo FindPropertyInfo(PropertyInfo[] piArr, PropertyInfo pi)
        {
            if (piArr != null)
            {
                // Unlike the string overload, this comparison is case-sensitive.
                IEnumerable<PropertyInfo> list = piArr.Where(c => c.Name == pi.Name);
                if (list != null)
                {
                    var ls = list.ToList();
                    if (ls != null && ls.Count > 0)
                    {
                        return ls[0];
                    }
                }
            }
            return null;
        }
        public static bool IsNullable(Type t)
        {
            // Any reference type counts as nullable, as does Nullable<T>; for example string and
            // int? pass, but int does not.
            return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>));
        }
        public static Type GetCoreType(Type t)
        {
            if (t != null && IsNullable(t))
            {
                if (!t.IsValueType)
                {
                    return t;
                }
                else
                {
                    // For example, int? yields int, while reference types and plain value types
                    // are returned unchanged.
                    return Nullable.GetUnderlyingType(t);
                }
            }
            else
            {
                return t;
            }
        }
    }
}
