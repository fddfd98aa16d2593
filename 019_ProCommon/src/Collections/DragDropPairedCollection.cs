/*
 * Forwards drag, drop and move requests made on the paired target items to the source collection,
 * so a view bound to the targets can drive reordering of the sources. DraggedFrom and MoveTo
 * translate items through the inherited Map. DroppedInto instead uses the optional unwrap delegate
 * to recover source items. Each call does nothing when SourceCollection is null.
 */
using System.Linq;
using Pro.Common.Components;

namespace Pro.Common.Collections;

public class DragDropPairedCollection<S, T>(
    IDragDropNotifyEnumerableChanged<S> source,
    PairedCollection<IDragDropNotifyEnumerableChanged<S>, S, T>.GenerateTargetDelegate generateTarget,
    PairedCollection<IDragDropNotifyEnumerableChanged<S>, S, T>.TeardownTargetDelegate? teardownTarget = null,
    DragDropPairedCollection<S, T>.UnwrapTargetDelegate? unwrapTargetDelegate = null)
    : PairedCollection<IDragDropNotifyEnumerableChanged<S>, S, T>(source, generateTarget, teardownTarget),
        IDragDropNotifyEnumerableChanged<T>
    where S : class
{
    public delegate S? UnwrapTargetDelegate(T targetItem);

    private UnwrapTargetDelegate? _unwrapTarget = unwrapTargetDelegate;

    public virtual void DraggedFrom(IEnumerable<T> items) => 
        SourceCollection?.DraggedFrom(Map(items));

    public virtual void DroppedInto(IEnumerable<T> items, int index, bool isCopy) => 
        SourceCollection?.DroppedInto(UnwrapItems(items), index, isCopy);

    public virtual void MoveTo(IEnumerable<T> items, int index) => 
        SourceCollection?.MoveTo(Map(items), index);

    /// <summary>
    /// Without an unwrap delegate every item becomes null here, so nothing reaches the NonNull
    /// filter's output and the drop receives no items.
    /// </summary>
    private IEnumerable<S> UnwrapItems(IEnumerable<T> items) => items.Select(i => _unwrapTarget?.Invoke(i)).NonNull();
}
