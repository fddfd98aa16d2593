/*
 * Lets SharpZipLib read a held byte array as zip entry content, through a new in-memory stream
 * each time it asks.
 */
namespace Pro.Common {
	internal class ByteArrayDataSource : ICSharpCode.SharpZipLib.Zip.IStaticDataSource {
		private readonly byte[] data;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ByteArrayDataSource(byte[] e) {
			data = e;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.IO.Stream GetSource() {
			// Each call starts a fresh stream at position zero.
			return new System.IO.MemoryStream(data);
		}
	}
}
