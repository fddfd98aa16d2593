/*
 * Runs one download of a URL as a cancellable task, reporting progress through an observable; an
 * optional callback receives key and multi-value pairs.
 */
namespace Pro.Common.Downloads;

public interface IDownloadProcess : IDisposable
{
    IObservable<DownloadProgress> WhenDownloadProgressChanged { get; }

    Task<DownloadResult> DownloadAsync(
        string url,
        CancellationToken cancellationToken,
        Func<IEnumerable<KeyValuePair<string, IEnumerable<string>>>, Task<bool>>? isDuplicate = null,
        string? downloadLocationPath = null);
}
