/*
 * Returns a copy of type T; covariant in T.
 */
namespace Pro.Common.Components;

public interface ICloneable<out T>
{
	T Clone();
}
