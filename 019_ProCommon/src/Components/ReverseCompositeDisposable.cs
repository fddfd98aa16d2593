/*
 * Holds disposables in a list behind a lock and disposes them last-added first when the container
 * is disposed or cleared. An item added after disposal is disposed at once instead of being
 * stored. Dispose, Clear and Remove take items out while holding the lock but call their Dispose
 * after releasing it, so the lock is not held while item code runs.
 */
using System.Collections;
using System.Linq;
using System.Threading;

namespace Pro.Common.Components
{
  /// <summary>
  /// Collects disposables and disposes them in reverse order.
  /// </summary>
  public sealed class ReverseCompositeDisposable : ICollection<IDisposable>, IDisposable
  {
    /// <summary>
    /// Guards both the list and the disposed flag; every member that reads or changes them enters
    /// this lock.
    /// </summary>
    private readonly Lock _gate = new();
    private readonly List<IDisposable> _disposables = [];
    /// <summary>
    /// Set once by Dispose and never reset, so every later Add disposes its item immediately.
    /// </summary>
    private bool _isDisposed;

    /// <inheritdoc />
    public int Count
    {
      get
      {
        using (_gate.EnterScope())
        {
          return _disposables.Count;
        }
      }
    }

    /// <inheritdoc />
    public bool IsReadOnly => false;

    /// <inheritdoc />
    public void Add(IDisposable item)
    {
      ArgumentNullException.ThrowIfNull(item);

      using (_gate.EnterScope())
      {
        if (!_isDisposed)
        {
          _disposables.Add(item);
          return;
        }
      }

      // Reached only after the container was disposed; the item is disposed here, outside the
      // lock, rather than kept.
      item.Dispose();
    }

    /// <inheritdoc />
    public void Dispose()
    {
      IDisposable[] snapshot;

      using (_gate.EnterScope())
      {
        if (_isDisposed)
        {
          return;
        }

        // Setting the flag before taking the snapshot means a concurrent Add sees it and disposes
        // its own item instead of adding to the cleared list.
        _isDisposed = true;
        snapshot = [.. _disposables];
        _disposables.Clear();
      }

      DisposeInReverse(snapshot);
    }

    /// <inheritdoc />
    public void Clear()
    {
      IDisposable[] snapshot;

      using (_gate.EnterScope())
      {
        // Unlike Dispose, this leaves the flag unset, so the container accepts new items
        // afterwards.
        snapshot = [.. _disposables];
        _disposables.Clear();
      }

      DisposeInReverse(snapshot);
    }

    /// <inheritdoc />
    public bool Contains(IDisposable item)
    {
      using (_gate.EnterScope())
      {
        return _disposables.Contains(item);
      }
    }

    /// <inheritdoc />
    public void CopyTo(IDisposable[] array, int arrayIndex)
    {
      using (_gate.EnterScope())
      {
        _disposables.CopyTo(array, arrayIndex);
      }
    }

    /// <inheritdoc />
    public bool Remove(IDisposable item)
    {
      using (_gate.EnterScope())
      {
        if (!_disposables.Remove(item))
        {
          return false;
        }
      }

      // Only an item actually found and removed is disposed; otherwise false is returned and the
      // item is left alone.
      item.Dispose();
      return true;
    }

    /// <inheritdoc />
    public IEnumerator<IDisposable> GetEnumerator()
    {
      using (_gate.EnterScope())
      {
        // Enumerates a copy, so callers iterate without holding the lock and later changes do not
        // affect the enumeration.
        return _disposables.ToList().GetEnumerator();
      }
    }

    private static void DisposeInReverse(IDisposable[] disposables)
    {
      // For items added A, B, C this disposes C, then B, then A.
      for (var index = disposables.Length - 1; index >= 0; index--)
      {
        disposables[index].Dispose();
      }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
