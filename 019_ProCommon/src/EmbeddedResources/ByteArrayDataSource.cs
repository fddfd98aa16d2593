/*
 * Adapts a byte array to SharpZipLib's IStaticDataSource for zip entry content.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Runtime.CompilerServices;

namespace EmbeddedResources
{
	internal class ByteArrayDataSource : IStaticDataSource
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ByteArrayDataSource(byte[] bytes)
		{
			this.data = bytes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Stream GetSource()
		{
			// A new stream per call starts at position zero, so reads never share a position.
			return new MemoryStream(this.data);
		}

		private readonly byte[] data;
	}
}
