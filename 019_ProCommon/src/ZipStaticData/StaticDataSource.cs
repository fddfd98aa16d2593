/*
 * Wraps an in-memory byte array as a SharpZipLib data source, so zip code can read those bytes as
 * an entry's content.
 */
using System.IO;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;

namespace ZipStaticData
{
    internal class StaticDataSource : ICSharpCode.SharpZipLib.Zip.IStaticDataSource
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StaticDataSource(byte[] data)
		{
			this.data = data;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream GetSource()
		{
			// Each call returns a new stream starting at position zero, so repeated reads don't
			// share position.
			return new MemoryStream(this.data);
		}

		private readonly byte[] data;
	}
}
