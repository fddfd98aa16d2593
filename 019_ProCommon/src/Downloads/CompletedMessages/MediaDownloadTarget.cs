/*
 * Lists three destinations, Library, AudioBin and MediaBin, that a download can be aimed at.
 */
namespace Pro.Common.Downloads.CompletedMessages;

public enum MediaDownloadTarget
{
    Library,
    AudioBin,
    MediaBin
}
