namespace Pro.Common.Utility;

public static class HashCodeHelper
{
    /// <summary>
    /// One hash code for several values, in order; null values count too.
    /// </summary>
    public static int GenerateHashCode(params object?[] values)
    {
        var hash = new HashCode();
        foreach (var value in values)
        {
            hash.Add(value);
        }

        return hash.ToHashCode();
    }
}
