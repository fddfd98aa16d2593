/*
 * Every member forwards its arguments unchanged to the ZipHelper static method of the same name
 * and adds no behaviour, so callers can depend on IZipHelper and substitute it.
 */
namespace Pro.Common.Utility.Zip;

using System.Collections.Generic;

/// <summary>
/// A wrapper around ZipHelper to enable dependency injection
/// </summary>
public class ZipHelperImpl : IZipHelper
{
    public void UnzipFile(
        string filename, 
        string destination, 
        IUnzipPathStrategy unzipPathStrategy = null) => 
        ZipHelper.UnzipFile(filename, destination, unzipPathStrategy);

    public void UnzipFile(
        IZipArchive archive,
        string destination, 
        IUnzipPathStrategy unzipPathStrategy = null) =>
        ZipHelper.UnzipFile(archive, destination, unzipPathStrategy);

    public void ZipFolder(string sourceDirectoryName, string destinationArchiveFileName) =>
        ZipHelper.ZipFolder(sourceDirectoryName, destinationArchiveFileName);

    /// <summary>
    /// ZipHelper resolves excluded folders against sourceDirectoryName, so relative names refer to
    /// its subfolders.
    /// </summary>
    public void ZipFolderExcluding(
        string sourceDirectoryName,
        string destinationArchiveFileName,
        IEnumerable<string> excludedFolders) =>
        ZipHelper.ZipFolderExcluding(sourceDirectoryName, destinationArchiveFileName, excludedFolders);
}
