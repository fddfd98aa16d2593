/*
 * Declares a single asynchronous read of a value of type T.
 */
using System.Threading.Tasks;

namespace Pro.Common.Cache;

public interface IReadableItem<T>
{
    Task<T> GetValueAsync();
}
