/*
 * A disposable bitmap together with the offset and size at which it is rendered.
 */
using System.Windows.Media.Imaging;
using Pro.Common.Mathematics;

namespace Pro.Common.Components;

public interface IBitmapHandle : IDisposable
{
    Vector2<double> RenderOffset { get; }
    Vector2<double> RenderSize { get; }
    BitmapSource BitmapSource { get; }
}
