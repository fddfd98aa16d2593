// Stand-in for WpfAnimatedGif: shows the image (its first frame) in the Image; the animation itself is not played.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        public static readonly DependencyProperty AnimatedSourceProperty = DependencyProperty.RegisterAttached(
            "AnimatedSource", typeof(ImageSource), typeof(ImageBehavior),
            new PropertyMetadata(null, (d, e) => { if (d is Image image) image.Source = (ImageSource)e.NewValue; }));

        public static void SetAnimatedSource(Image image, ImageSource value) => image.SetValue(AnimatedSourceProperty, value);
    }
}
