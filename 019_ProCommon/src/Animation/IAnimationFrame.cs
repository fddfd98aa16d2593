/*
 * A single animation frame: an optional bitmap and how long it is shown.
 */
using System.Windows.Media.Imaging;

namespace Pro.Common.Animation;

public interface IAnimationFrame
{
    BitmapSource? Image { get; }
    TimeSpan Duration { get; }
}
