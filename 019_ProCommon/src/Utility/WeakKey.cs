/*
 * Dictionary key that holds its target weakly. The hash code is taken once at construction, so it
 * stays stable after the target is collected, while equality compares the current targets.
 */
namespace Pro.Common.Utility;

using System;
using Operations;

public class WeakKey<T> : IEquatable<WeakKey<T>>
    where T : class
{
    private readonly WeakReference<T> _weakReference;
    private readonly int _hashCode;

    public bool IsValid => _weakReference.IsValid();

    public T Target => _weakReference.GetTarget();

    public WeakKey(T target)
    {
        _weakReference = new WeakReference<T>(target);
        // A null target throws here, so construction requires an object.
        _hashCode = target.GetHashCode();
    }

    public override int GetHashCode() => _hashCode;

    public override bool Equals(object obj) =>
        obj is WeakKey<T> key &&
        Equals(key);

    public bool Equals(WeakKey<T> other) => Target.Equal(other?.Target);

    public static bool operator ==(WeakKey<T> lhs, WeakKey<T> rhs) => lhs.NullableEquals(rhs);

    public static bool operator !=(WeakKey<T> lhs, WeakKey<T> rhs) => !lhs.NullableEquals(rhs);
}
