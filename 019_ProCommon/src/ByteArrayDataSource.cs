/*
 * Exposes a byte array to SharpZipLib as a static data source, giving each GetSource call its own
 * stream.
 */
using System.IO;
using System.Runtime.CompilerServices;

class ByteArrayDataSource : ICSharpCode.SharpZipLib.Zip.IStaticDataSource
{
    private readonly byte[] data;
    [MethodImpl (MethodImplOptions.NoInlining)]
    public ByteArrayDataSource ( byte[] e )
    {
        data = e;
    }
    [MethodImpl (MethodImplOptions.NoInlining)]
    public Stream GetSource ()
    {
        // The stream reads the stored array directly, so later changes to that array show through.
        return new MemoryStream( data );
    }
}
