namespace Pro.Common.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// The value as a T; default when it is null or not a T.
    /// </summary>
    public static T? TypeConversionCast<T>(this object? value) => value is T cast ? cast : default;
}
