using System;
using System.Reflection;

namespace Pro.Common.Extensions;

/// <summary>
/// Extension methods for <see cref="Type"/>.
/// </summary>
public static class TypeExtensions
{
    /// <summary>
    /// Returns the default instance for a given <see cref="Type"/>.
    /// </summary>
    /// <param name="source">The <see cref="Type"/> to get the default instance of</param>
    /// <returns>The default instance</returns>
    public static object? Default(this Type source)
    {
        // Reference types default to null. Value types get a zero-initialised instance, for
        // example 0 for int.
        return source.IsValueType ? Activator.CreateInstance(source) : null;
    }

    /// <summary>
    /// Gets the custom attribute of the given type, including inherited ones.
    /// </summary>
    /// <param name="source">Source.</param>
    /// <typeparam name="T">The attribute type.</typeparam>
    /// <returns>T.</returns>
    public static T? GetCustomAttribute<T>(this Type source)
    {
        // The lookup includes attributes declared on base types. If none is found the cast
        // receives null, so the result relies on TypeConversionCast treating null as a miss.
        return source.GetCustomAttribute(typeof(T), true).TypeConversionCast<T>();
    }

    /// <summary>
    /// Gets a value indicating whether this instance's type is a C# primitive type.
    /// </summary>
    /// <param name="source">Source.</param>
    /// <returns><c>true</c> if the type is one of: string, byte, sbyte, short, ushort, int, uint, long, ulong, char, float,
    /// double, bool, IntPtr or UIntPtr ; otherwise, <c>false</c>.</returns>
    public static bool IsPrimitiveValueType(this Type source)
    {
        // String is counted here even though it is a reference type and IsPrimitive is false for
        // it.
        if (source == typeof(string))
            return true;

        // The non-short-circuit & evaluates both sides. IsPrimitive alone already implies a value
        // type, so decimal and enums still return false.
        return source.IsValueType & source.IsPrimitive;
    }
}
