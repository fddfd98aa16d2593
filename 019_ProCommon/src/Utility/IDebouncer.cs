/*
 * Debounces parameterless invocations, with an overload taking forceImmediate.
 */
namespace Pro.Common.Utility;

public interface IDebouncer : IDisposable
{
    void Invoke();

    void Invoke(bool forceImmediate);
}
