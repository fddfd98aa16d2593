/*
 * Declares async thumbnail lookup by media reference id, whose result may be null, and a
 * notification once a thumbnail is decoded.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace Pro.Common.Utility;

public interface IMediaThumbnailSource {
    Task<BitmapSource?> GetThumbnailAsync(Guid mediaReferenceId);
    void OnThumbnailDecoded(Guid mediaReferenceId);
}
