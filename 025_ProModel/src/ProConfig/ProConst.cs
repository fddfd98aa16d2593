namespace Pro.Model.ProConfig
{
    /// <summary>
    /// Fixed keys of the program's configuration records.
    /// </summary>
    public static class ProConst
    {
        /// <summary>
        /// The parent key under which the keyword replacement settings are kept.
        /// </summary>
        public const string ReplaceKeywordUUid = "ReplaceKeyword";

        public const string SecondUrlUUid = "SecondUrl";
        public const string CompanyUrlUUid = "CompanyUrl";
        public const string ExceptionKeywordUUid = "ExceptionKeyword";
        public const string ExcludeUrlUUid = "ExcludeUrl";
    }
}
