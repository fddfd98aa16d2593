using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Pro.Common.Components.Progress;
using Pro.Common.Services;

namespace Pro.Common.Components;

/// <summary>
/// Contravariant in T, so a collection of a base type serves derived items.
/// </summary>
public interface ICutPasteAsyncCollection<in T> : ICutCollection<T>
{
    Task PasteIntoAsync(IEnumerable<T> items, int index);
}
