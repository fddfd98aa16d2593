namespace Pro.Common.Crawler
{
    /// <summary>
    /// Names of the text encodings the platforms' pages and export files come in (for Encoding.GetEncoding).
    /// </summary>
    public static class Code
    {
        public const string GB2312 = "GB2312";
    }
}
