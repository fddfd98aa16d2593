using System.Globalization;

namespace Pro.BidSqlite
{
    /// <summary>
    /// Turns values into SQL text.
    /// </summary>
    public static class SqlVaulesConvert
    {
        /// <summary>
        /// The values as the inside of an SQL IN list, such as "1,2,3" (empty for none): the callers
        /// (DTabRelation of 012 and 014) put it inside their own "in (...)".
        /// </summary>
        public static string GetSqlVaules(long[] values)
        {
            if (values == null || values.Length == 0)
                return string.Empty;
            string[] texts = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                texts[i] = values[i].ToString(CultureInfo.InvariantCulture);
            return string.Join(",", texts);
        }
    }
}
