/*
 * Wraps an in-memory byte array as a SharpZipLib static data source, so zip entries can be added
 * straight from bytes.
 */
namespace Pro.Common.Zip
{
    using global::System;
    using global::System.IO;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.IO.Compression;
    using global::System.Linq;
    using global::System.Diagnostics;
    
    
    internal class ByteArrayDataSource : ICSharpCode.SharpZipLib.Zip.IStaticDataSource {
        
        private readonly byte[] data;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ByteArrayDataSource(byte[] e) {
            // The array is kept by reference, not copied, so later changes to the caller's array
            // show up in streams opened afterwards.
            data = e;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Stream GetSource() {
            // Each call builds a fresh stream at position zero, so every read by the zip library
            // sees the whole array.
            return new MemoryStream(data);
        }
    }
}
