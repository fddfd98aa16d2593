namespace Pro.Common
{
    /// <summary>
    /// The lenient conversions of <see cref="MyConvert"/> as extension methods, e.g. reader["ID"].ToString().ToLong()
    /// or element.Tag.ToInt(): unreadable values give 0 (false, DateTime.MinValue).
    /// </summary>
    public static class StringExtensions
    {
        public static int ToInt(this object value) => MyConvert.ToInt(value);

        public static long ToLong(this object value) => MyConvert.ToLong(value);

        public static double ToDouble(this object value) => MyConvert.ToDouble(value);

        public static bool ToBool(this object value) => MyConvert.ToBool(value);

        public static DateTime ToDatetime(this object value) => MyConvert.ToDateTime(value, string.Empty);

        /// <summary>The value as a double rounded to two decimals (prices, costs), e.g. 1.005 gives 1.01.</summary>
        public static double ToDoubleF2(this object value) => Math.Round(MyConvert.ToDouble(value), 2, MidpointRounding.AwayFromZero);

        /// <summary>The value as a decimal rounded to two decimals.</summary>
        public static decimal ToDecimailF2(this object value) => Math.Round((decimal)MyConvert.ToDouble(value), 2, MidpointRounding.AwayFromZero);

        /// <summary>The pinyin initials of a text (see <see cref="Tools.PinYinConverter.GetFirst"/>).</summary>
        public static string GetFirst(this string value) => Tools.PinYinConverter.GetFirst(value);
    }
}
