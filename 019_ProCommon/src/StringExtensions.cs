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
    }
}
