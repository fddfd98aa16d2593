/*
 * Declares a mapping from an archive path to the filename to use when unzipping.
 */
namespace Pro.Common.Utility.Zip;

public interface IUnzipPathStrategy {
    public string GetFilename(string path);
}
