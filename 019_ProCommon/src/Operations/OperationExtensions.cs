using System.Linq.Expressions;

namespace Pro.Common.Operations;

/// <summary>
/// Operations on values of any type T, for generic code that has no operator constraint on T.
/// </summary>
public static class OperationExtensions
{
    /// <summary>
    /// Compares with T's default equality comparer, so two nulls are equal.
    /// </summary>
    public static bool Equal<T>(this T lhs, T rhs) => EqualityComparer<T>.Default.Equals(lhs, rhs);

    /// <summary>
    /// Converts as a C# cast would, e.g. an enum to its number (value.Cast&lt;ulong, TEnum&gt;()) or a double to an int.
    /// </summary>
    public static TTo Cast<TTo, TFrom>(this TFrom value) => CastOperation<TFrom, TTo>.Convert(value);

    private static class CastOperation<TFrom, TTo>
    {
        public static readonly Func<TFrom, TTo> Convert = Create();

        private static Func<TFrom, TTo> Create()
        {
            var parameter = Expression.Parameter(typeof(TFrom));
            return Expression.Lambda<Func<TFrom, TTo>>(Expression.Convert(parameter, typeof(TTo)), parameter).Compile();
        }
    }
}
