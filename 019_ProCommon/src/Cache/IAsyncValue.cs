/*
 * A value of type T that is obtained asynchronously.
 */
namespace Pro.Common.Cache;

public interface IAsyncValue<T>
{
    Task<T> LoadAsync();
}
