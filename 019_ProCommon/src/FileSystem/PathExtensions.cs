using System.IO;

namespace Pro.Common.FileSystem;

public static class PathExtensions
{
    /// <summary>
    /// The name of the folder that holds the path ("b" for "a/b/c.txt"); null when the path has no parent folder.
    /// </summary>
    public static string? GetDirectoryNameWithoutPath(this string path)
    {
        var directory = Path.GetDirectoryName(path);
        return string.IsNullOrEmpty(directory) ? null : Path.GetFileName(directory);
    }
}
