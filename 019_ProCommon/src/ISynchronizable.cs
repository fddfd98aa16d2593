/*
 * Copies state from a source or onto a target of type T.
 */
namespace Pro.Common;

public interface ISynchronizable<in T>
{
    void SynchronizeFrom(T source);

    void SynchronizeTo(T target);
}
