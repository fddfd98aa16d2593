/*
 * Debounces invocations that carry data, with an overload taking forceImmediate.
 */
namespace Pro.Common.Utility;

public interface IDebouncer<in T> : IDisposable
{
    void Invoke(T data);

    void Invoke(T data, bool forceImmediate);
}
