/*
 * Declares the image operations the rest of the program can call. It covers loading bitmaps from
 * files or URLs, rendering a WPF visual to a bitmap, writing a bitmap to a file, converting
 * between byte arrays, image sources and bitmap handles, and checking a pixel format for
 * transparency.
 */
using System;
using System.Windows.Media;
using Pro.Common.Components;

namespace Pro.Common.Utility;

public interface IImageLoader {
    System.Windows.Media.Imaging.BitmapSource LoadImage(string filename);
    System.Windows.Media.Imaging.BitmapSource LoadImageFromURL(string url);
    /// <summary>
    /// Unlike LoadImageFromURL, this returns nothing: the bitmap is handed to completedCallback
    /// instead, and dispatcher may be left out as null.
    /// </summary>
    void LoadImageFromURLAsync(string url, Action<System.Windows.Media.Imaging.BitmapSource> completedCallback, System.Windows.Threading.Dispatcher? dispatcher = null);
    System.Windows.Media.Imaging.BitmapSource RenderVisual(Visual visual, System.Windows.Size size, bool needsLayout = false);
    bool TryWriteImage(System.Windows.Media.Imaging.BitmapSource source, string targetFilename);
    byte[] ToByteArray(System.Windows.Media.Imaging.BitmapSource source);
    System.Windows.Media.Imaging.BitmapSource ToBitmapSource(System.Windows.Media.ImageSource source);
    System.Windows.Media.Imaging.BitmapSource ToBitmapSource(byte[] byteArr);
    /// <summary>
    /// Same decode as the single-argument overload, but takes maximum pixel width and height as
    /// well.
    /// </summary>
    System.Windows.Media.Imaging.BitmapSource ToBitmapSource(byte[] byteArr, int maxPixelWidth, int maxPixelHeight);
    bool HasTransparency(PixelFormat format);
    IBitmapHandle ToBitmapHandle(System.Windows.Media.Imaging.BitmapSource bitmapSource);
}
