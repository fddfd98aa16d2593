namespace Pro.Common.Utility;

public static class IEquatableExtensions
{
    /// <summary>
    /// Equality that allows null on either side: two nulls are equal, null and a value are not.
    /// </summary>
    public static bool NullableEquals<T>(this T? lhs, T? rhs) where T : class, IEquatable<T>
    {
        if (ReferenceEquals(lhs, rhs))
        {
            return true;
        }

        return lhs is not null && rhs is not null && lhs.Equals(rhs);
    }
}
