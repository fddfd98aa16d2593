/*
 * Outcome of a download: a success flag, a duplicate flag defaulting to false, and an optional
 * destination.
 */
namespace Pro.Common.Downloads;

public record DownloadResult(bool IsSuccessful, bool IsDuplicate = false, string? Destination = null);
