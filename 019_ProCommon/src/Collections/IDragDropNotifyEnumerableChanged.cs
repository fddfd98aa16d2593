using Pro.Common.Components;

namespace Pro.Common.Collections;

/// <summary>
/// An observable sequence whose items can be dragged out of, dropped into and moved within it.
/// </summary>
public interface IDragDropNotifyEnumerableChanged<T> : INotifyEnumerableChanged<T>, IDragDropCollection<T>
{
}
