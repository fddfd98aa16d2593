namespace Pro.Common.Downloads;

/// <summary>
/// Owns the set of download items and publishes the whole list whenever it changes.
/// </summary>
public interface IDownloadManager
{
    public IObservable<IReadOnlyList<IDownloadItem>> WhenDownloadItemsChanged { get; }

    /// <summary>
    /// Returns the first item matching isMatch; create is called only when no item matches.
    /// </summary>
    public IDownloadItem GetOrAdd(Predicate<IDownloadItem> isMatch, Func<IDownloadItem> create);

    /// <summary>
    /// Returns false and sets item to null when nothing matches.
    /// </summary>
    bool TryGet(Predicate<IDownloadItem> isMatch, out IDownloadItem? item);

    /// <summary>
    /// Removes all download items that match the predicate.
    /// </summary>
    /// <param name="predicate">A filter function to evaluate whether an IDownloadItem item should be removed.</param>
    /// <param name="doCleanup">Optionally delete the associated resource returned when downloading is completed, i.e., the downloaded file.</param>
    /// <returns>A <see cref="Task"/> that completes once all items have been removed and cleanup is done, if so requested.</returns>
    public Task RemoveAllAsync(Predicate<IDownloadItem> predicate, bool doCleanup = false);

    /// <summary>
    /// True when at least one item is in the Stopped state.
    /// </summary>
    public bool HasStoppedItems();
}
