using System.Text;

namespace Pro.Common.Tools
{
    /// <summary>
    /// Pinyin initials of Chinese text, e.g. "竞价备份" gives "JJBF".
    /// </summary>
    public static class PinYinConverter
    {
        // The GB2312 code where each initial's block of common (level-1) characters begins; those characters are
        // ordered by pinyin, so a character's block gives its initial.
        private static readonly int[] BlockStarts =
        {
            45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622,
            50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481
        };

        private const string BlockInitials = "ABCDEFGHJKLMNOPQRSTWXYZ";
        private const int LastLevelOneCode = 55289;

        private static readonly Encoding Gb2312;

        static PinYinConverter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Gb2312 = Encoding.GetEncoding("GB2312");
        }

        /// <summary>
        /// The pinyin initial (A-Z) of each common Chinese character; other characters are kept as they are, letters
        /// upper-cased.
        /// </summary>
        public static string GetFirst(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var result = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                result.Append(GetInitial(c));
            }

            return result.ToString();
        }

        private static char GetInitial(char c)
        {
            if (c < 0x80)
            {
                return char.ToUpperInvariant(c);
            }

            var bytes = Gb2312.GetBytes(c.ToString());
            if (bytes.Length != 2)
            {
                return c;
            }

            var code = bytes[0] * 256 + bytes[1];
            if (code < BlockStarts[0] || code > LastLevelOneCode)
            {
                return c;
            }

            var block = BlockStarts.Length - 1;
            while (code < BlockStarts[block])
            {
                block--;
            }

            return BlockInitials[block];
        }
    }
}
