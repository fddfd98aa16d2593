/*
 * Declares a single operation: opening a file's location in the system file explorer.
 */
namespace Pro.Common.Utility;

public interface IProcessHelper {
    public void OpenFileInExplorer(string fileName);
}
