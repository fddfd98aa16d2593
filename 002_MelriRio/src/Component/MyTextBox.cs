using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MelriRio.Component
{
    /// <summary>
    /// A text box that shows DefaultText (in grey) while it is empty and unfocused; the prompt is
    /// its Text then, so an untouched box reads as DefaultText. With IsDigitalText only digits and
    /// a decimal point can be typed.
    /// </summary>
    public class MyTextBox : TextBox
    {
        private string defaultText;
        private Brush textForeground;

        public MyTextBox()
        {
            GotKeyboardFocus += (s, e) =>
            {
                if (IsShowingDefault)
                {
                    Text = string.Empty;
                    Foreground = textForeground;
                }
            };
            LostKeyboardFocus += (s, e) => ShowDefault();
            PreviewTextInput += (s, e) =>
            {
                if (IsDigitalText && !IsDigits(e.Text))
                {
                    e.Handled = true;
                }
            };
        }

        public string DefaultText
        {
            get { return defaultText; }
            set
            {
                if (IsShowingDefault)
                {
                    Text = string.Empty;
                }
                defaultText = value;
                ShowDefault();
            }
        }

        public bool IsDigitalText { get; set; }

        private bool IsShowingDefault
        {
            get { return !string.IsNullOrEmpty(defaultText) && Text == defaultText; }
        }

        private void ShowDefault()
        {
            if (textForeground == null)
            {
                textForeground = Foreground;
            }
            if (!string.IsNullOrEmpty(defaultText) && string.IsNullOrEmpty(Text) && !IsKeyboardFocused)
            {
                Text = defaultText;
                Foreground = Brushes.Gray;
            }
        }

        private static bool IsDigits(string text)
        {
            foreach (char c in text)
            {
                if (!char.IsDigit(c) && c != '.')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
