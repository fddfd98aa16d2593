namespace Pro.ProIdeaSearch.Model
{
    /// <summary>
    /// AInfo
    /// </summary>
    public class AInfo
    {
        /// <summary>
        /// 账号k
        /// </summary>
        public string a { get; set; }
        /// <summary>
        /// 账号p
        /// </summary>
        public string p { get; set; }
        /// <summary>
        /// 账号t
        /// </summary>
        public string t { get; set; }
    }
}
