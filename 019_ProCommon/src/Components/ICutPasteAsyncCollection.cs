/*
 * Extends the cut contract with an awaitable paste of items at an index.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

namespace Pro.Common.Components;

/// <summary>
/// T is contravariant because it is only ever taken as input.
/// </summary>
public interface ICutPasteAsyncCollection<in T> : ICutCollection<T>
{
    Task PasteIntoAsync(IEnumerable<T> items, int index);
}
