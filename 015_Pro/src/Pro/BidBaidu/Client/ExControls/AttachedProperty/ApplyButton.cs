/*
 * Defines five WPF attached properties on ApplyButton (two images, a text, a visibility and a
 * selected flag) that a button's XAML template can read. Each property is registered once in a
 * static field, with a null default in its metadata, and is reached through a static Get/Set pair.
 * The pairs are named Get<Name>/Set<Name> to match the string passed to RegisterAttached, because
 * XAML finds an attached property by that naming rule; renaming one side alone breaks the markup.
 */
namespace Pro.BidShenma.Client.ExControls.AttachedProperty
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// 依附属性 - 司镜王 - 白底绿底文字按钮
    /// </summary>
    public class ApplyButton
    {
        #region 绑定属性

        /// <summary>
        /// <summary>
        /// 依附属性定义
        public static readonly DependencyProperty TerrImgProperty =
            DependencyProperty.RegisterAttached("TerrImg", typeof(ImageSource), typeof(ApplyButton), new UIPropertyMetadata(null));
        /// 图片源
        /// </summary>
        public static ImageSource GetTerrImg(DependencyObject obj)
        {
            // Reads the value stored on obj for this key; when nothing was set on obj, the
            // registered null default comes back.
            return (ImageSource)obj.GetValue(TerrImgProperty);
        }

        /// <summary>
        /// 依附属性定义结束
        /// 图片源
        /// </summary>
        public static void SetTerrImg(DependencyObject obj, ImageSource value)
        {
            // SetValue raises WPF property change, so template triggers or bindings on
            // ApplyButton.TerrImg refresh when this is called.
            obj.SetValue(TerrImgProperty, value);
        }

        /// <summary>
        /// <summary>
        /// 依附属性定义
        public static readonly DependencyProperty TerrTextProperty =
            DependencyProperty.RegisterAttached("TerrText", typeof(string), typeof(ApplyButton), new UIPropertyMetadata(null));
        /// 文字
        /// </summary>
        public static string GetTerrText(DependencyObject obj)
        {
            // Returns null for an element that never had a text set, since null is the registered
            // default.
            return (string)obj.GetValue(TerrTextProperty);
        }

        /// <summary>
        /// 依附属性定义结束
        /// 文字
        /// </summary>
        public static void SetTerrText(DependencyObject obj, string value)
        {
            // Stored per element, so each button using the template can carry its own text.
            obj.SetValue(TerrTextProperty, value);
        }

        /// <summary>
        /// <summary>
        /// 依附属性定义
        public static readonly DependencyProperty TerrLineVisibilityProperty =
            DependencyProperty.RegisterAttached("TerrLineVisibility", typeof(Visibility), typeof(ApplyButton), new UIPropertyMetadata(null));
        /// 绿色下划线显示与否
        /// </summary>
        public static Visibility GetTerrLineVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(TerrLineVisibilityProperty);
        }

        /// <summary>
        /// 依附属性定义结束
        /// 绿色下划线显示与否
        /// </summary>
        public static void SetTerrLineVisibility(DependencyObject obj, Visibility value)
        {
            // Uses Visibility values, so a template can bind the underline's Visibility to this
            // directly without a converter.
            obj.SetValue(TerrLineVisibilityProperty, value);
        }

        /// <summary>
        /// <summary>
        /// 依附属性定义
        public static readonly DependencyProperty TerrSelectedProperty =
            DependencyProperty.RegisterAttached("TerrSelected", typeof(bool), typeof(ApplyButton), new UIPropertyMetadata(null));
        /// 是否成为绿底选中状态
        /// </summary>
        public static bool GetTerrSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(TerrSelectedProperty);
        }

        /// <summary>
        /// 依附属性定义结束
        /// 是否成为绿底选中状态
        /// </summary>
        public static void SetTerrSelected(DependencyObject obj, bool value)
        {
            // A template trigger can switch between the white and green looks by watching this
            // flag.
            obj.SetValue(TerrSelectedProperty, value);
        }

        /// <summary>
        /// <summary>
        /// 依附属性定义
        public static readonly DependencyProperty IconImgProperty =
            DependencyProperty.RegisterAttached("IconImg", typeof(ImageSource), typeof(ApplyButton), new UIPropertyMetadata(null));
        /// icon 图标
        /// </summary>
        public static ImageSource GetIconImg(DependencyObject obj)
        {
            // Same lookup as the other image property, but under a separate key, so the icon and
            // the main image can differ on one element.
            return (ImageSource)obj.GetValue(IconImgProperty);
        }

        /// <summary>
        /// 依附属性定义结束
        /// icon 图标
        /// </summary>
        public static void SetIconImg(DependencyObject obj, ImageSource value)
        {
            // Setting the icon never touches TerrImg; both can be set independently.
            obj.SetValue(IconImgProperty, value);
        }

        #endregion
    }
}
