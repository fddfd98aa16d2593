/*
 * Adapts a byte array to SharpZipLib's IStaticDataSource, so in-memory bytes can be used wherever
 * a zip entry needs its data source.
 */
using System.Web;
using System.Management;
using System.Net.NetworkInformation;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using Microsoft.Win32;
namespace ZipStaticData
{
internal class ByteArrayDataSource:IStaticDataSource
{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public ByteArrayDataSource(byte[] data)
{
this.data=data;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public Stream GetSource()
{
// Each call returns a new stream over the stored array, starting at position zero, so every read
// begins at the first byte.
return new MemoryStream(data);
}

private readonly byte[] data;
}
}
