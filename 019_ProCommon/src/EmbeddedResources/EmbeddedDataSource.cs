/*
 * Hands a held byte array to SharpZipLib as an IStaticDataSource, opening a new stream over it on
 * each request.
 */
using System.IO;
using System.Security;
using System.Runtime.CompilerServices;
using ICSharpCode.SharpZipLib.Zip;

namespace EmbeddedResources
{
    internal class EmbeddedDataSource : IStaticDataSource
    {
        private readonly byte[] data;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmbeddedDataSource(byte[] data)
        {
            this.data = data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream GetSource()
        {
            // A new stream on each call starts at position zero, independent of earlier readers.
            return new MemoryStream(this.data);
        }
    }
}
