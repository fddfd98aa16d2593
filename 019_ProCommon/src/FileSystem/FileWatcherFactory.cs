/*
 * Creates FileWatcher instances for a path, optionally filtered, with an optional Dispatcher.
 */
namespace Pro.Common.FileSystem;

#region
using System.Windows.Threading;
#endregion

public class FileWatcherFactory : IFileWatcherFactory
{
    public IFileWatcher Create(string path, Dispatcher? dispatcher = null)
    {
        // This overload passes a null filter.
        return new FileWatcher(path, null, dispatcher);
    }

    public IFileWatcher Create(string path, string filter, Dispatcher? dispatcher = null)
    {
        return new FileWatcher(path, filter, dispatcher);
    }


}
