/*
 * Declares unzipping from either a file name or an IZipArchive, each taking an optional path
 * strategy that may be null. It also declares zipping a whole folder, or zipping a folder while
 * leaving out the named folders.
 */
using System.Collections.Generic;

namespace Pro.Common.Utility.Zip;

public interface IZipHelper {
    public void UnzipFile(string filename, string destination, IUnzipPathStrategy? unzipPathStrategy = null);

    public void UnzipFile(IZipArchive archive, string destination, IUnzipPathStrategy? unzipPathStrategy = null);

    public void ZipFolder(string sourceDirectoryName, string destinationArchiveFileName);

    public void ZipFolderExcluding(string sourceDirectoryName, string destinationArchiveFileName, IEnumerable<string> excludedFolders);
}
