using System;
using System.Globalization;

namespace Pro.Common.Utility;

public static class BooleanExtensions
{
    /// <summary>
    /// Produces "true" or "false" regardless of culture, matching what Decode accepts.
    /// </summary>
    public static string Encode(bool value) => value
        .ToString(CultureInfo.InvariantCulture)
        .ToLowerInvariant();

    /// <summary>
    /// Matching ignores case, so "TRUE" and "1" both decode to true; anything else throws. A null
    /// value throws before the switch.
    /// </summary>
    public static bool Decode(string value) => value.ToLowerInvariant() switch
    {
        "0" or "false" => false,
        "1" or "true" => true,
        _ => throw new Exception("String was not in the correct format for a boolean")
    };

    /// <summary>
    /// Performs the action if value is <b>true</b>.
    /// </summary>
    /// <param name="value">Bool to check if true</param>
    /// <param name="action">Action to perform</param>
    public static void Then(this bool value, Action action)
    {
        if (value)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// Performs the action if value is <b>true</b>.
    /// </summary>
    /// <param name="value">Bool to check if true</param>
    /// <param name="func">Function to perform</param>
    public static T? Then<T>(this bool value, Func<T> func) =>
        value ? func.Invoke() : default;
}
