/*
 * Starts watching one file and returns a reference tied to that watch.
 */
namespace Pro.Common.FileSystem;

public interface IFileObservatory
{
    WatcherReference StartWatching(string file);
}
