/*
 * Wraps the static ImageHelper behind the IImageLoader interface as an instance that holds no
 * state of its own. Each member forwards its arguments unchanged to the ImageHelper method of the
 * same name and returns that result. Together they cover loading from a file or URL, rendering
 * visuals, and converting between image sources, byte arrays and bitmap handles.
 */
using Pro.Common.Components;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Pro.Common.Utility
{
    public class ImageLoader : IImageLoader
    {
        public bool HasTransparency(PixelFormat format) => ImageHelper.HasTransparency(format);
        public BitmapSource LoadImage(string filename) => ImageHelper.LoadImage(filename);
        public BitmapSource LoadImageFromURL(string url) => ImageHelper.LoadImageFromURL(url);
        /// <summary>
        /// Results arrive through completedCallback rather than a return value, and the dispatcher
        /// argument, null by default, reaches ImageHelper as given.
        /// </summary>
        public void LoadImageFromURLAsync(string url, Action<BitmapSource> completedCallback, Dispatcher dispatcher = null) => ImageHelper.LoadImageFromURLAsync(url, completedCallback, dispatcher);
        public BitmapSource RenderVisual(Visual visual, Size size, bool needsLayout = false) => ImageHelper.RenderVisual(visual, size, needsLayout);
        public IBitmapHandle ToBitmapHandle(BitmapSource bitmapSource) => ImageHelper.ToBitmapHandle(bitmapSource);
        public BitmapSource ToBitmapSource(ImageSource source) => ImageHelper.ToBitmapSource(source);
        public BitmapSource ToBitmapSource(byte[] byteArr) => ImageHelper.ToBitmapSource(byteArr);
        public BitmapSource ToBitmapSource(byte[] byteArr, int maxPixelWidth, int maxPixelHeight) => ImageHelper.ToBitmapSource(byteArr, maxPixelWidth, maxPixelHeight);
        public byte[] ToByteArray(BitmapSource source) => ImageHelper.ToByteArray(source);
        public bool TryWriteImage(BitmapSource source, string targetFilename) => ImageHelper.TryWriteImage(source, targetFilename);
    }
}
