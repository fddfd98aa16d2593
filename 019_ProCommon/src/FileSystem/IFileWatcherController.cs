/*
 * Contract for pausing, resuming and repointing file watchers; FileWatcherController implements it
 * over FileWatcher's static methods.
 */
namespace Pro.Common.FileSystem;

public interface IFileWatcherController
{
    void DisableAllWatchers();
    
    void EnableAllWatchers();
    
    void ChangeWatcherPath(string oldPath, string newPath);
}
