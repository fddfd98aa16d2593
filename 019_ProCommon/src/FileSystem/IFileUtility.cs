/*
 * Moves a file to the recycle bin or a folder, reporting success asynchronously.
 */
namespace Pro.Common.FileSystem;

public interface IFileUtility
{
    Task<bool> MoveToRecycleBin(string filePath);

    Task<bool> MoveToFolder(string filePath, string targetFolder);
}
