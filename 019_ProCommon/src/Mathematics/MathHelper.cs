using System.Numerics;

namespace Pro.Common.Mathematics;

/// <summary>
/// Math on any number type.
/// </summary>
public static class MathHelper
{
    public static T Abs<T>(T value) where T : INumberBase<T> => T.Abs(value);

    /// <summary>
    /// Limits value to the range min..max; when max is below min, min wins.
    /// </summary>
    public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
    {
        if (value.CompareTo(max) > 0)
        {
            value = max;
        }

        return value.CompareTo(min) < 0 ? min : value;
    }
}
