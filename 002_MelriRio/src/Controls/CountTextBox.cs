using System.Windows.Controls;
using System.Windows.Media;

namespace MelriRio.Controls
{
    /// <summary>
    /// A text box that counts its text the way the ad platforms do (a character outside ASCII
    /// counts twice) against TextMaxLength; its tool tip shows "count/max" and the text turns red
    /// past the limit. It does not stop the typing: the owner checks TextLength.
    /// </summary>
    public class CountTextBox : TextBox
    {
        private Brush normalForeground;

        public CountTextBox()
        {
            TextMaxLength = 50;
            TextChanged += (s, e) => ShowCount();
        }

        public int TextMaxLength { get; set; }

        public int TextLength
        {
            get { return CountLength(Text); }
        }

        internal static int CountLength(string text)
        {
            int n = 0;
            foreach (char c in text ?? string.Empty)
            {
                n += c > 0x7f ? 2 : 1;
            }
            return n;
        }

        private void ShowCount()
        {
            if (normalForeground == null)
            {
                normalForeground = Foreground;
            }
            int length = TextLength;
            ToolTip = length + "/" + TextMaxLength;
            Foreground = length > TextMaxLength ? Brushes.Red : normalForeground;
        }
    }
}
