using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MelriRio
{
    /// <summary>
    /// The library's message box: a modal window with a message (plain text or formatted inlines),
    /// a caption and the buttons of a MessageBoxButton value. Result tells which button closed it.
    /// </summary>
    public class MessageTipDialog : Window
    {
        private MessageBoxResult result;

        public MessageTipDialog(object message, string caption, MessageBoxButton button)
            : this(message, caption, button, 0)
        {
        }

        /// <summary>
        /// A count above zero is shown under the message as the number of items it concerns.
        /// </summary>
        internal MessageTipDialog(object message, string caption, MessageBoxButton button, long count)
        {
            Title = caption ?? string.Empty;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            MinWidth = 280;
            MaxWidth = 560;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Closing with the title bar button answers like the "no"/"cancel" button.
            result = button == MessageBoxButton.OK ? MessageBoxResult.OK
                : button == MessageBoxButton.YesNo ? MessageBoxResult.No : MessageBoxResult.Cancel;

            TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(20, 20, 20, 10) };
            Inline inline = message as Inline;
            if (inline != null)
            {
                text.Inlines.Add(inline);
            }
            else
            {
                text.Text = message == null ? string.Empty : message.ToString();
            }

            StackPanel root = new StackPanel();
            root.Children.Add(text);
            if (count > 0)
            {
                root.Children.Add(new TextBlock
                {
                    Text = "共 " + count + " 项",
                    Foreground = Brushes.Gray,
                    Margin = new Thickness(20, 0, 20, 10)
                });
            }
            StackPanel buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(10)
            };
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    AddButton(buttons, "确定", MessageBoxResult.OK, true, false);
                    AddButton(buttons, "取消", MessageBoxResult.Cancel, false, true);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton(buttons, "是", MessageBoxResult.Yes, true, false);
                    AddButton(buttons, "否", MessageBoxResult.No, false, true);
                    break;
                case MessageBoxButton.YesNoCancel:
                    AddButton(buttons, "是", MessageBoxResult.Yes, true, false);
                    AddButton(buttons, "否", MessageBoxResult.No, false, false);
                    AddButton(buttons, "取消", MessageBoxResult.Cancel, false, true);
                    break;
                default:
                    AddButton(buttons, "确定", MessageBoxResult.OK, true, true);
                    break;
            }
            root.Children.Add(buttons);
            Content = root;
        }

        /// <summary>
        /// The button that closed the dialog.
        /// </summary>
        public MessageBoxResult Result
        {
            get { return result; }
        }

        private void AddButton(Panel panel, string text, MessageBoxResult value, bool isDefault, bool isCancel)
        {
            Button b = new Button
            {
                Content = text,
                MinWidth = 72,
                Margin = new Thickness(6, 0, 0, 0),
                IsDefault = isDefault,
                IsCancel = isCancel
            };
            b.Click += (s, e) =>
            {
                result = value;
                Close();
            };
            panel.Children.Add(b);
        }
    }
}
