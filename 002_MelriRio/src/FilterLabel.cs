using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelriRio
{
    /// <summary>
    /// One condition shown in a filter bar: a header, the condition's text and a close button that
    /// raises ConditionCloseEvent with the label as sender.
    /// </summary>
    public class FilterLabel : Border
    {
        private readonly TextBlock headerText;
        private readonly TextBlock contextText;

        public FilterLabel()
        {
            headerText = new TextBlock { FontWeight = FontWeights.Bold, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };
            contextText = new TextBlock { VerticalAlignment = VerticalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis, MaxWidth = 320 };
            Button close = new Button
            {
                Content = "×",
                Padding = new Thickness(4, 0, 4, 0),
                Margin = new Thickness(4, 0, 2, 0),
                BorderThickness = new Thickness(0),
                Background = Brushes.Transparent,
                VerticalAlignment = VerticalAlignment.Center
            };
            close.Click += (s, e) =>
            {
                if (ConditionCloseEvent != null)
                {
                    ConditionCloseEvent(this, e);
                }
            };
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(headerText);
            panel.Children.Add(contextText);
            panel.Children.Add(close);
            Child = panel;
            CornerRadius = new CornerRadius(2);
            Padding = new Thickness(2);
        }

        public event RoutedEventHandler ConditionCloseEvent;

        /// <summary>
        /// The column (field name) whose condition this label shows.
        /// </summary>
        public string FilterColumn { get; set; }

        public string FilterHeader
        {
            get { return headerText.Text; }
            set { headerText.Text = value; }
        }

        public string FilterContext
        {
            get { return contextText.Text; }
            set
            {
                contextText.Text = value;
                ToolTip = value;
            }
        }
    }
}
