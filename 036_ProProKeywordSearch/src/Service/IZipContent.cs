/*
 * Returns the bytes of zipped content read from a file path or a stream, gives back an Encoding
 * through an out parameter, and exposes a settable temporary path.
 */
using System.IO;
using System.Text;

namespace Pro.ProKeywordSearch.Service
{
    public interface IZipContent
    {
        string TempPath { get; set; }
        byte[] GetZippedFileContent(string path,out Encoding encoding);
        byte[] GetZippedFileContent(Stream stream, out Encoding encoding);
    }
}
