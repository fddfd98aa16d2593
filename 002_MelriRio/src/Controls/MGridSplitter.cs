using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace MelriRio.Controls
{
    /// <summary>
    /// A grid splitter with a toggle on it that opens and closes the pane beside it: checked is
    /// open. Each change raises OpenEvent or CloseEvent. ContentVisible, which the pages' close handlers
    /// hide, leaves the toggle shown, so it reopens the closed pane.
    /// </summary>
    public class MGridSplitter : GridSplitter
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(MGridSplitter),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsCheckedChanged));

        public static readonly DependencyProperty ContentVisibleProperty =
            DependencyProperty.Register("ContentVisible", typeof(Visibility), typeof(MGridSplitter), new PropertyMetadata(Visibility.Visible));

        public MGridSplitter()
        {
            FrameworkElementFactory toggle = new FrameworkElementFactory(typeof(ToggleButton));
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsChecked") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            toggle.SetValue(HeightProperty, 40.0);
            toggle.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            toggle.SetValue(CursorProperty, System.Windows.Input.Cursors.Hand);
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(toggle);
            Template = new ControlTemplate(typeof(MGridSplitter)) { VisualTree = border };
            Background = Brushes.Transparent;
        }

        public event RoutedEventHandler OpenEvent;

        public event RoutedEventHandler CloseEvent;

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public Visibility ContentVisible
        {
            get { return (Visibility)GetValue(ContentVisibleProperty); }
            set { SetValue(ContentVisibleProperty, value); }
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MGridSplitter splitter = (MGridSplitter)d;
            RoutedEventHandler handler = (bool?)e.NewValue == true ? splitter.OpenEvent : splitter.CloseEvent;
            if (handler != null)
            {
                handler(splitter, new RoutedEventArgs());
            }
        }
    }
}
