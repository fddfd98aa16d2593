/*
 * A tree node whose children are identifiable nodes of the same type.
 */
using Pro.Common.Components;

namespace Pro.Common.Collections;

public interface ITreeNode<T> where T : ITreeNode<T>, IIdentifiable
{
    public IEnumerable<T> Children { get; }
}
