/*
 * Declares the same two unzip overloads as IZipHelper, from a file name or an IZipArchive, without
 * the zipping methods.
 */
namespace Pro.Common.Utility.Zip;

public interface IZipService {
    public void UnzipFile(string filename, string destination, IUnzipPathStrategy? unzipPathStrategy = null);

    public void UnzipFile(IZipArchive archive, string destination, IUnzipPathStrategy? unzipPathStrategy = null);
}
