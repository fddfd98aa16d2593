namespace Pro.Common.Utility;

using System.Drawing;
using System.Windows;
using Mathematics;

public static class WindowExtensions
{
    private const double IdentityDpi = 96;

    public static Vector2<double> GetDpiScaleFactor(this Window window)
    {
        // Prefer PresentationSource if available (works when window is loaded)
        var source = PresentationSource.FromVisual(window);
        // Device transform diagonal gives the scale, e.g. 1.5 at 144 DPI.
        if (source != null)
        {
            var matrix = source.CompositionTarget.TransformToDevice;
            return new Vector2<double>(matrix.M11, matrix.M22);
        }

        // HACK: in case it is in design mode
        using var graphics = Graphics.FromHwnd(nint.Zero);
        return new Vector2<double>(
            graphics.DpiX / IdentityDpi,
            graphics.DpiY / IdentityDpi);
    }

    public static void BringToTop(this Window window)
    {
        // Show first, since a hidden window cannot be restored or activated.
        if (!window.IsVisible)
        {
            window.Show();
        }

        if (window.WindowState == WindowState.Minimized)
        {
            window.WindowState = WindowState.Normal;
        }

        window.Activate();

        // Temporarily make the window top-most to force it to the front
        window.Topmost = true;
        window.Topmost = false;
        window.Focus();
    }
}
