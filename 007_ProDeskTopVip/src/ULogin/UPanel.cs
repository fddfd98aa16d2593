using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pro.DeskTopVip.ULogin
{
    /// <summary>
    /// The common part of the sign-in window's panels (SystemLogin): a column of labelled fields,
    /// error lines and buttons. A panel's buttons raise its public events once RegEvent has hooked
    /// them up, so the window subscribes first and then calls RegEvent.
    /// </summary>
    public abstract class UPanel : UserControl
    {
        protected readonly StackPanel Panel = new StackPanel { Margin = new Thickness(20) };

        protected UPanel(string title)
        {
            Content = Panel;
            Panel.Children.Add(new TextBlock { Text = title, FontSize = 16, Margin = new Thickness(0, 0, 0, 10) });
        }

        /// <summary>
        /// Hooks the panel's buttons to its events.
        /// </summary>
        public abstract void RegEvent();

        protected TextBox AddTextBox(string label)
        {
            Panel.Children.Add(new TextBlock { Text = label });
            TextBox box = new TextBox { Margin = new Thickness(0, 2, 0, 6) };
            Panel.Children.Add(box);
            return box;
        }

        protected PasswordBox AddPasswordBox(string label)
        {
            Panel.Children.Add(new TextBlock { Text = label });
            PasswordBox box = new PasswordBox { Margin = new Thickness(0, 2, 0, 6) };
            Panel.Children.Add(box);
            return box;
        }

        protected TextBlock AddError()
        {
            TextBlock error = new TextBlock { Foreground = Brushes.Red, TextWrapping = TextWrapping.Wrap };
            Panel.Children.Add(error);
            return error;
        }

        protected Button AddButton(string text)
        {
            Button button = new Button { Content = text, Margin = new Thickness(0, 4, 0, 0) };
            Panel.Children.Add(button);
            return button;
        }

        /// <summary>
        /// A typed picture code and the picture beside it; a click on the picture asks for a new
        /// one.
        /// </summary>
        protected TextBox AddImageCode(out Image picture)
        {
            TextBox box = AddTextBox("验证码");
            picture = new Image { Height = 30, Stretch = Stretch.Uniform, Cursor = Cursors.Hand, HorizontalAlignment = HorizontalAlignment.Left };
            Panel.Children.Add(picture);
            return box;
        }
    }
}
