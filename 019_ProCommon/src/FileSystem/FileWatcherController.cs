/*
 * Instance wrapper that passes each call on unchanged to the matching static FileWatcher method
 * and keeps no state of its own.
 */
namespace Pro.Common.FileSystem;

public class FileWatcherController : IFileWatcherController
{
    public void DisableAllWatchers()
    {
        FileWatcher.DisableAllWatchers();
    }

    public void EnableAllWatchers()
    {
        FileWatcher.EnableAllWatchers();
    }

    public void ChangeWatcherPath(string oldPath, string newPath)
    {
        FileWatcher.ChangeWatcherPath(oldPath, newPath);
    }
}
