/*
 * Wraps a byte array as a SharpZipLib static data source; each GetSource call returns a new
 * MemoryStream over the same stored array.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace Embedded.Data
{
    internal class MemoryDataSource : ICSharpCode.SharpZipLib.Zip.IStaticDataSource
    {
        private readonly byte[] data;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MemoryDataSource(byte[] e)
        {
            this.data = e;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream GetSource() => new MemoryStream(this.data);
    }
}
