// Stand-in for FontAwesome.WPF: an image control that names its icon; the icon font itself is not drawn.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.fontawesome.io/icons/", "FontAwesome.WPF")]

namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon { None, Spinner }

    public class ImageAwesome : Image
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(FontAwesomeIcon), typeof(ImageAwesome));
        public static readonly DependencyProperty SpinProperty = DependencyProperty.Register(nameof(Spin), typeof(bool), typeof(ImageAwesome));
        public FontAwesomeIcon Icon { get => (FontAwesomeIcon)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public bool Spin { get => (bool)GetValue(SpinProperty); set => SetValue(SpinProperty, value); }
    }
}
