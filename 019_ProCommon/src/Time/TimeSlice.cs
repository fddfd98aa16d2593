/*
 * A signed duration held as a count of clock ticks, where Clock.Frequency is the number of ticks
 * per second. Every From factory ends in FromSeconds, which scales by the frequency and clamps
 * large inputs to MaxValue. Every total and component property is derived from TotalSeconds.
 * Equality, ordering and arithmetic work on the raw tick count directly.
 */
using System.Runtime.InteropServices;

using Pro.Common.Mathematics;

namespace Pro.Common.Time;

/// <summary>
/// An immutable duration measured in clock ticks.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct TimeSlice : IEquatable<TimeSlice>, IComparable<TimeSlice>, IComparable
{
    /// <summary>
    /// The only state, so equality, ordering and hashing all depend on this value alone.
    /// </summary>
    private readonly long _ticks;

    public static TimeSlice Zero = new TimeSlice(0);
    public static TimeSlice MaxValue = new TimeSlice(long.MaxValue);
    public static TimeSlice MinValue = new TimeSlice(long.MinValue);

    /// <summary>
    /// Takes ticks, not seconds. Outside the assembly, values come from the From factories, the
    /// static fields, the operators and the TimeSpan conversion.
    /// </summary>
    internal TimeSlice(long ticks)
    {
        _ticks = ticks;
    }

    public override string ToString()
    {
        return $"{Hours:00}:{Minutes:00}:{Seconds:00}:{Milliseconds:00}";
    }

    public double TotalSeconds => _ticks / Clock.Frequency;

    public double TotalMilliseconds => TotalSeconds * 1000;

    public double TotalMinutes => TotalSeconds / 60;

    public double TotalHours => TotalMinutes / 60;

    public double TotalDays => TotalHours / 24;


    /// <summary>
    /// Each component is the remainder of the matching total, truncated toward zero, except
    /// milliseconds, which are rounded. For 3723.004 seconds this gives Hours 1, Minutes 2, Seconds
    /// 3, Milliseconds 4 and Days 0.
    /// </summary>
    public long Milliseconds => (long)Math.Round(TotalMilliseconds % 1000);

    public long Seconds => (long)(TotalSeconds % 60);

    public long Minutes => (long)(TotalMinutes % 60);

    public long Hours => (long)(TotalHours % 24);

    public long Days => (long)TotalDays;

    
    /// <summary>
    /// The parts are folded into one millisecond total in int arithmetic before conversion. For
    /// example, (1, 2, 3, 4) gives ((1*60+2)*60+3)*1000+4 = 3723004 ms.
    /// </summary>
    public static TimeSlice FromComponents(int hours = 0, int minutes = 0, int seconds = 0, int milliseconds = 0)
    {
        return FromMilliseconds((((hours * 60) + minutes) * 60 + seconds) * 1000 + milliseconds);
    }

    public static TimeSlice FromTimeSpan(TimeSpan timeSpan)
    {
        return FromMilliseconds(timeSpan.TotalMilliseconds);
    }

    public static TimeSlice FromSeconds(double seconds)
    {
        // Inputs at or above the largest number of seconds that fits in the tick count return
        // MaxValue, so the long cast below is never given them.
        if (seconds >= (long.MaxValue / Clock.Frequency))
        {
            return MaxValue;
        }

        return new TimeSlice((long)(seconds * Clock.Frequency));
    }

    public static TimeSlice FromMilliseconds(double milliseconds)
    {
        return FromSeconds(milliseconds / 1000);
    }

    public static TimeSlice FromMinutes(double minutes)
    {
        return FromSeconds(minutes * 60);
    }

    public static TimeSlice FromHours(double hours)
    {
        return FromMinutes(hours * 60);
    }

    public static TimeSlice FromDays(double days)
    {
        return FromHours(days * 24);
    }


    public override bool Equals(object? obj)
    {
        return obj is TimeSlice other && Equals(other);
    }

    public bool Equals(TimeSlice other)
    {
        return _ticks == other._ticks;
    }

    public override int GetHashCode()
    {
        return _ticks.GetHashCode();
    }

    public int CompareTo(TimeSlice other)
    {
        return _ticks.CompareTo(other._ticks);
    }

    /// <summary>
    /// Throws NotSupportedException for any argument that is not a TimeSlice, null included.
    /// </summary>
    public int CompareTo(object? other)
    {
        return other is TimeSlice time
            ? CompareTo(time)
            : throw new NotSupportedException(message: "Must compare of type Time");
    }

    public TimeSlice Abs()
     => new TimeSlice(MathHelper.Abs(_ticks));

    /// <summary>
    /// The finest requested component is checked first, so with Seconds and Minutes set the value
    /// is floored to whole seconds. With none of the four flags set it is returned unchanged.
    /// Flooring moves negative values away from zero, for example -2.5 s becomes -3 s.
    /// </summary>
    public TimeSlice RoundDown(TimeComponents components)
    {
        if (components.HasFlag(TimeComponents.Milliseconds))
            return FromMilliseconds(Math.Floor(TotalMilliseconds));

        if (components.HasFlag(TimeComponents.Seconds))
            return FromSeconds(Math.Floor(TotalSeconds));

        if (components.HasFlag(TimeComponents.Minutes))
            return FromMinutes(Math.Floor(TotalMinutes));

        if (components.HasFlag(TimeComponents.Hours))
            return FromHours(Math.Floor(TotalHours));

        return this;
    }

    public static bool operator ==(TimeSlice lhs, TimeSlice rhs)
    {
        return lhs.Equals(rhs);
    }

    public static bool operator !=(TimeSlice lhs, TimeSlice rhs)
    {
        return !lhs.Equals(rhs);
    }

    public static bool operator <(TimeSlice lhs, TimeSlice rhs)
    {
        return lhs._ticks < rhs._ticks;
    }

    public static bool operator <=(TimeSlice lhs, TimeSlice rhs)
    {
        return lhs._ticks <= rhs._ticks;
    }

    public static bool operator >(TimeSlice lhs, TimeSlice rhs)
    {
        return lhs._ticks > rhs._ticks;
    }

    public static bool operator >=(TimeSlice lhs, TimeSlice rhs)
    {
        return lhs._ticks >= rhs._ticks;
    }

    public static TimeSlice operator +(TimeSlice lhs, TimeSlice rhs)
    {
        return new TimeSlice(lhs._ticks + rhs._ticks);
    }

    public static TimeSlice operator -(TimeSlice lhs, TimeSlice rhs)
    {
        return new TimeSlice(lhs._ticks - rhs._ticks);
    }

    public static TimeSlice operator *(TimeSlice lhs, double rhs)
    {
        return new TimeSlice((long)(lhs._ticks * rhs));
    }

    public static TimeSlice operator /(TimeSlice lhs, double rhs)
    {
        // Only an exact zero divisor is rejected, and the quotient is truncated back to whole
        // ticks.
        return rhs == 0
            ? throw new DivideByZeroException()
            : new TimeSlice((long)(lhs._ticks / rhs));
    }

    public static double operator /(TimeSlice lhs, TimeSlice rhs)
    {
        return lhs.TotalSeconds / rhs.TotalSeconds;
    }

    public static TimeSlice operator %(TimeSlice lhs, TimeSlice rhs)
    {
        // Works on the raw ticks, so a zero right operand throws DivideByZeroException from the
        // long remainder.
        return new TimeSlice(lhs._ticks % rhs._ticks);
    }

    /// <summary>
    /// Both conversions pass through TotalSeconds as a double, so precision follows double
    /// rounding.
    /// </summary>
    public static implicit operator TimeSpan(TimeSlice t) => TimeSpan.FromSeconds(t.TotalSeconds);

    public static explicit operator TimeSlice(TimeSpan t) => TimeSlice.FromSeconds(t.TotalSeconds);
}
