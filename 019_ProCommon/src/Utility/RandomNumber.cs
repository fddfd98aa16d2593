namespace Pro.Common.Utility;

using System;
using System.Threading;

/// <summary>
/// Helper class to generate random numbers.
/// </summary>
public static class RandomNumber
{
    // Random is not thread safe.  Foolishness thy name is .NET 1.1.
    private static readonly Lock _randomGate = new Lock();
    /// <summary>
    /// Seeded from a new Guid's hash so each process start gets a different sequence.
    /// </summary>
    private static readonly Random _random = new Random(Guid.NewGuid().GetHashCode());

    /// <summary>
    /// Generates a random positive number.
    /// </summary>
    /// <returns>A random number.</returns>
    public static int Generate()
    {
        // random number generator is not thread safe!
        using (_randomGate.EnterScope())
        {
            // Next() returns 0 up to but not including int.MaxValue, never a negative number.
            return _random.Next();
        }
    }

    /// <summary>
    /// Generates a random number between zero and <paramref name="max"/>.
    /// </summary>
    /// <param name="max">Maximum number.</param>
    /// <returns>Random number between zero and the max number.</returns>
    public static int Generate(int max)
    {
        // random number generator is not thread safe!
        using (_randomGate.EnterScope())
        {
            // The upper bound is exclusive: Generate(10) yields 0 to 9. A negative max throws.
            return _random.Next(max);
        }
    }

    /// <summary>
    /// Returns a random number between <paramref name="min"/> and <paramref name="max"/>.
    /// </summary>
    /// <param name="min">Minimum number.</param>
    /// <param name="max">Maximum number.</param>
    /// <returns>Random between the minimum and maximum values.</returns>
    public static int Generate(int min, int max)
    {
        // random number generator is not thread safe!
        using (_randomGate.EnterScope())
        {
            // min is inclusive and max exclusive: Generate(1, 7) yields 1 to 6. min greater than
            // max throws.
            return _random.Next(min, max);
        }
    }
}
