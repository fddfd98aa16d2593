/*
 * Four states a download can be reported in, valued from zero in declaration order.
 */
namespace Pro.Common.Downloads;

public enum DownloadStatus
{
    Active,
    Stopped,
    Completed,
    Cleanup,
}
