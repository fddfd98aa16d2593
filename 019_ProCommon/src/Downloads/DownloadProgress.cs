/*
 * Snapshot of a download's status and byte counts, with every count defaulting to zero.
 */
namespace Pro.Common.Downloads;

public record struct DownloadProgress(DownloadStatus Status, int PercentComplete = 0, long ReceivedBytes = 0, long TotalBytes = 0, long BytesPerSecond = 0)
{
    /// <summary>
    /// Empty reports Completed status, not an unstarted one, with all counts zero.
    /// </summary>
    public static DownloadProgress Empty => new(DownloadStatus.Completed);
}
