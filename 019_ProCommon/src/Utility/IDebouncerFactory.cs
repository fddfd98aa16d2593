/*
 * Creates debouncers around an action, typed or untyped, plain or Dispatched, with interval
 * defaulting to 100.
 */
namespace Pro.Common.Utility;

public interface IDebouncerFactory
{
    IDebouncer Create(Action action, double interval = 100);

    IDebouncer<T> Create<T>(Action<T> action, double interval = 100);

    IDebouncer CreateDispatched(Action action, double interval = 100);

    IDebouncer<T> CreateDispatched<T>(Action<T> action, double interval = 100);
}
