namespace Pro.Common.Downloads;

/// <summary>
/// One download tracked by the download manager; disposing it releases its observables and
/// resources.
/// </summary>
public interface IDownloadItem : IDisposable
{
    /// <summary>
    /// Emits the display name whenever it changes.
    /// </summary>
    public IObservable<string> WhenNameChanged { get; }

    /// <summary>
    /// Emits null when the item has no thumbnail.
    /// </summary>
    public IObservable<Uri?> WhenThumbnailUrlChanged { get; }

    public IObservable<DownloadProgress> WhenDownloadProgressChanged { get; }

    /// <summary>
    /// Emits null while no destination file is known.
    /// </summary>
    public IObservable<string?> WhenFileDestinationChanged { get; }

    /// <summary>
    /// The current stage in the DownloadStatus lifecycle.
    /// </summary>
    public DownloadStatus Status { get; }

    /// <summary>
    /// Initiates the download process.
    /// Can only be called once per item. Any further calls will be ignored.
    /// </summary>
    public void Download();

    /// <summary>
    /// Cancels the download process and removes the item from the download manager.
    /// </summary>
    public void Cancel();

    /// <summary>
    /// Completes the download process and potentially cleans up the item.
    /// </summary>
    /// <param name="requestCleanup">Is indicates whether to delete the related resource, if any, i.e., a resource like a local file or other temporary storage associated with the download.</param>
    /// <returns>The task completed upon cleanup if the item is stopped, otherwise it is completed instantly.</returns>
    public Task CompleteAndCleanupAsync(bool requestCleanup);

    /// <summary>
    /// Retries a stopped download, if the item supports it. Check the <see cref="CanRetry"/> to ensure support.
    /// </summary>
    /// <remarks>The <see cref="Retry"/> function can be used by items other than IDownloadItem as well,
    /// or concrete implementation can also implement IRetryItem if they support downloading to be retryied while it is 'Active'.
    /// Usually, a downloadItem needs to be 'Stopped' before to call retry on it.</remarks>
    public void Retry();

    /// <summary>
    /// Checks whether the retry function us supported.
    /// </summary>
    /// <returns><code>true</code> if the item supports retrying a download.</returns>
    public bool CanRetry();
}
