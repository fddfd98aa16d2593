/*
 * Exposes only the two unzip overloads of ZipHelper, forwarding the arguments unchanged.
 */
namespace Pro.Common.Utility.Zip;

public class ZipService : IZipService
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
}
