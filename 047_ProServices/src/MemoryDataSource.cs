/*
 * Exposes a fixed byte array to SharpZipLib as a static data source, returning a new MemoryStream
 * over it on every request.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Pro.Services
{
  internal class MemoryDataSource : IStaticDataSource
  {
    private readonly byte[] data_;

    public MemoryDataSource(byte[] data)
    {
      data_ = data;
    }

    #region IStaticDataSource Members

    public Stream GetSource()
    {
      return new MemoryStream(data_);
    }

    #endregion
  }
}
