/*
 * Serves a fixed value given at construction through the asynchronous read interface, as an
 * already-completed task.
 */
using System.Threading.Tasks;

namespace Pro.Common.Cache;

public class DefaultReadableItem<T> : IReadableItem<T>
{
    private readonly T _defaultValue;

    public DefaultReadableItem(T defaultValue)
    {
        _defaultValue = defaultValue;
    }

    public Task<T> GetValueAsync() => Task.FromResult(_defaultValue);
}
