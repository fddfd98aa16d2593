using System.Collections.Generic;
using System.Text;

namespace Pro.Common.Extensions;

/// <summary>
/// Extension methods for <see cref="StringBuilder"/>.
/// </summary>
public static class StringBuilderExtensions
{
    /// <summary>
    /// Appends multiple strings to the builder in a single call.
    /// </summary>
    /// <param name="builder">The builder instance</param>
    /// <param name="values">The values to append</param>
    public static void AppendMany(this StringBuilder builder, params string[] values)
    {
        // The cast picks the IEnumerable overload instead of calling this method again.
        AppendMany(builder, (IEnumerable<string>)values);
    }

    /// <summary>
    /// Appends multiple strings to the builder in a single call.
    /// </summary>
    /// <param name="builder">The builder instance</param>
    /// <param name="values">The values to append</param>
    public static void AppendMany(this StringBuilder builder, IEnumerable<string> values)
    {
        // Values go in input order with no separator. A null entry appends nothing, but a null
        // array or sequence throws.
        foreach (string value in values)
        {
            builder.Append(value);
        }
    }
}
