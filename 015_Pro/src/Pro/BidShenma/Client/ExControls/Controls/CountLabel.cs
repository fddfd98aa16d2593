using System.Windows;
using System.Windows.Controls;

namespace Pro.BidShenma.Client.ExControls.Controls
{
    /// <summary>
    /// 显示“已完成/总数”的标签（如查排名的进度 3/10）；总数为 0 时不显示。
    /// </summary>
    public class CountLabel : Label
    {
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number", typeof(int), typeof(CountLabel), new PropertyMetadata(0, Changed));
        public static readonly DependencyProperty TotalProperty = DependencyProperty.Register("Total", typeof(int), typeof(CountLabel), new PropertyMetadata(0, Changed));

        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        public int Total
        {
            get { return (int)GetValue(TotalProperty); }
            set { SetValue(TotalProperty, value); }
        }

        private static void Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CountLabel label = (CountLabel)d;
            label.Content = label.Total > 0 ? label.Number + "/" + label.Total : string.Empty;
            label.Visibility = label.Total > 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// 带边框的文字标签。
    /// </summary>
    public class BoxLabel : Label
    {
        /// <summary>The box's check state: checked, unchecked, or partly (null), as a three-state check box.</summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(BoxLabel), new PropertyMetadata(false));

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public BoxLabel()
        {
            BorderThickness = new Thickness(1);
            BorderBrush = System.Windows.Media.Brushes.LightGray;
        }
    }
}
