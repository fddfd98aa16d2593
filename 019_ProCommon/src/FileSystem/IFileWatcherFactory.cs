/*
 * Creates file watchers for a path, optionally with a filter and a dispatcher that defaults to
 * null.
 */
using System.Windows.Threading;

namespace Pro.Common.FileSystem;

public interface IFileWatcherFactory
{
    public IFileWatcher Create(string path, System.Windows.Threading.Dispatcher? dispatcher = null);

    public IFileWatcher Create(string path, string filter, System.Windows.Threading.Dispatcher? dispatcher = null);
}
