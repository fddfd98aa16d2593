using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelriRio.Component
{
    /// <summary>
    /// A header panel of an editor: how many items it works on (Digital) and a note (DescText).
    /// Its look is the style "AdvancedPanelTView", which the panel carries in its own resources.
    /// </summary>
    public class ProAdvancedPanel : Control
    {
        public static readonly DependencyProperty DigitalProperty =
            DependencyProperty.Register("Digital", typeof(long), typeof(ProAdvancedPanel), new PropertyMetadata(0L));

        public static readonly DependencyProperty DescTextProperty =
            DependencyProperty.Register("DescText", typeof(string), typeof(ProAdvancedPanel), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty NextTextProperty =
            DependencyProperty.Register("NextText", typeof(string), typeof(ProAdvancedPanel), new PropertyMetadata("关键词"));

        public ProAdvancedPanel()
        {
            Resources["AdvancedPanelTView"] = CreateStyle();
        }

        public long Digital
        {
            get { return (long)GetValue(DigitalProperty); }
            set { SetValue(DigitalProperty, value); }
        }

        /// <summary>
        /// The name of the items counted, shown after the number ("关键词" unless set).
        /// </summary>
        public string NextText
        {
            get { return (string)GetValue(NextTextProperty); }
            set { SetValue(NextTextProperty, value); }
        }

        public string DescText
        {
            get { return (string)GetValue(DescTextProperty); }
            set { SetValue(DescTextProperty, value); }
        }

        /// <summary>
        /// "已选择 N 个<NextText>" over the note.
        /// </summary>
        private static Style CreateStyle()
        {
            FrameworkElementFactory count = new FrameworkElementFactory(typeof(TextBlock));
            System.Windows.Data.MultiBinding countText = new System.Windows.Data.MultiBinding { StringFormat = "已选择 {0} 个{1}" };
            countText.Bindings.Add(new System.Windows.Data.Binding("Digital") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            countText.Bindings.Add(new System.Windows.Data.Binding("NextText") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            count.SetBinding(TextBlock.TextProperty, countText);
            FrameworkElementFactory note = new FrameworkElementFactory(typeof(TextBlock));
            note.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            note.SetValue(TextBlock.ForegroundProperty, Brushes.Red);
            note.SetValue(TextBlock.TextProperty, new TemplateBindingExtension(DescTextProperty));
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(FrameworkElement.MarginProperty, new Thickness(8, 4, 8, 4));
            panel.AppendChild(count);
            panel.AppendChild(note);
            Style style = new Style(typeof(ProAdvancedPanel));
            style.Setters.Add(new Setter(TemplateProperty, new ControlTemplate(typeof(ProAdvancedPanel)) { VisualTree = panel }));
            return style;
        }
    }
}
