/*
 * Keeps a lock-protected list of download items. An item is created and started only when no
 * existing item matches, and items are cancelled and disposed as they are removed. Each change is
 * pushed through a behavior subject, so a new subscriber first gets the current list. Disposal
 * removes every item without cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Pro.Common.Background;
using Pro.Common.Collections.Concurrency.Locking;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Downloads;

[AsyncDisposable(nameof(_downloadQueuesSubject), nameof(_downloadItems), DisposeCallbackMethodName =
    nameof(OnDisposeAsync), AsyncExecutorFieldName =
    nameof(_asyncExecutor))]
public sealed partial class DownloadManager : IDownloadManager
{
    private readonly IAsyncExecutor _asyncExecutor;
    private readonly LockingList<IDownloadItem> _downloadItems = new();

    private readonly BehaviorSubject<IReadOnlyList<IDownloadItem>> _downloadQueuesSubject =
        new(Array.Empty<IDownloadItem>());


    public DownloadManager(IAsyncExecutor asyncExecutor)
    {
        _asyncExecutor = asyncExecutor;
    }

    public IObservable<IReadOnlyList<IDownloadItem>> WhenDownloadItemsChanged => _downloadQueuesSubject;

    public IDownloadItem GetOrAdd(Predicate<IDownloadItem> isMatch, Func<IDownloadItem> create)
    {
        // TryGetOrAdd returning false is taken to mean a new item was created and added. Only then
        // are subscribers notified and the download started, so a matched existing item is never
        // started again.
        if (!_downloadItems.TryGetOrAdd(isMatch, create, out var item))
        // Created new
        {
            _downloadQueuesSubject.OnNext(_downloadItems);
            item.Download();
        }

        return item;
    }

    public bool TryGet(Predicate<IDownloadItem> isMatch, out IDownloadItem item)
    {
        return _downloadItems.TryGet(isMatch, out item);
    }

    public async Task RemoveAllAsync(Predicate<IDownloadItem> predicate, bool doCleanup = false)
    {
        // ToList forces the lazy Select, so every removed item's cancellation starts before the
        // count check. With no matches, nothing is published or awaited.
        var aborts = _downloadItems.RemoveAll(predicate).Select(i => CancelAsync(i, doCleanup)).ToList();

        if (aborts.Count > 0)
        {
            _downloadQueuesSubject.OnNext(_downloadItems);
            await Task.WhenAll(aborts);
        }
    }

    private async ValueTask OnDisposeAsync()
    {
        await RemoveAllAsync(_ => true);
    }

    /// <summary>
    /// Cancels first, then waits for the item to complete (with optional cleanup), and disposes it
    /// only after that wait.
    /// </summary>
    private static async Task CancelAsync(IDownloadItem downloadItem, bool doCleanup = false)
    {
        downloadItem.Cancel();
        await downloadItem.CompleteAndCleanupAsync(doCleanup);
        downloadItem.Dispose();
    }

    public bool HasStoppedItems()
    {
        return _downloadItems.Any(i => i.Status == DownloadStatus.Stopped);
    }
}
