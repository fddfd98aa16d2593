using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace MelriRio.Controls
{
    /// <summary>
    /// A text box for several values, one per line.
    /// </summary>
    public class MultTextBox : TextBox
    {
        public MultTextBox()
        {
            AcceptsReturn = true;
            TextWrapping = System.Windows.TextWrapping.NoWrap;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// Empties the box.
        /// </summary>
        public void ClearValue()
        {
            Text = string.Empty;
        }

        /// <summary>
        /// Whether more than one non-blank line is typed.
        /// </summary>
        public bool IsMultipleLines()
        {
            return SplitLines(Text).Count > 1;
        }

        /// <summary>
        /// The lines typed, trimmed, blank ones left out.
        /// </summary>
        public List<string> GetLines()
        {
            return SplitLines(Text);
        }

        internal static List<string> SplitLines(string text)
        {
            List<string> lines = new List<string>();
            foreach (string line in (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string t = line.Trim();
                if (t.Length > 0)
                {
                    lines.Add(t);
                }
            }
            return lines;
        }
    }
}
