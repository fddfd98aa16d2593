using System.Collections.Specialized;

namespace Pro.Common.Collections;

/// <summary>
/// A sequence of T that raises CollectionChanged when its items change.
/// </summary>
public interface INotifyEnumerableChanged<out T> : IEnumerable<T>, INotifyCollectionChanged
{
}
