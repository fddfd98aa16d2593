namespace Pro.Common.Utility.Zip;

using System.IO;
using FileSystem;
using Nullability;

/// <summary>
/// Gives files in nested paths a filename made of their parent folder's name and their own name.
/// </summary>
/// <example>
/// Given path dir/whatever/foo.txt, this strategy will change it into whatever/foo.txt
/// 
/// This matches the naming used by Microsoft Bundle Explorer (https://learn.microsoft.com/en-us/windows/msix/msix-desktop/bundle-powershell-create).
/// </example>
public class BundlePathStrategy : IUnzipPathStrategy
{
    /// <summary>
    /// Keeps only the immediate parent folder and the file name, e.g. "dir/whatever/foo.txt"
    /// becomes "whatever/foo.txt".
    /// </summary>
    public string GetFilename(string path)
    {
        var filename = Path.GetFileName(path);

        var folder = path.GetDirectoryNameWithoutPath();
        // A path without a parent folder throws here.
        folder.ThrowWhenNull(nameof(folder));
        return Path.Combine(folder, filename);
    }
}
