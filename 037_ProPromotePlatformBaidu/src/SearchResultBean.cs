using System.Collections.Generic;

namespace Pro.PromotePlatformBaidu
{
    /// <summary>
    /// 一次搜索页面上的推广结果：关键词与各位置的推广（上方、正文中、右侧、下方）
    /// </summary>
    public class SearchResultBean
    {
        public SearchResultBean()
        {
            TopAds = new List<SEMAd>();
            InlineAds = new List<SEMAd>();
            RightAds = new List<SEMAd>();
            BottomAds = new List<SEMAd>();
        }

        public string Keyword { get; set; }
        public List<SEMAd> TopAds { get; set; }
        public List<SEMAd> InlineAds { get; set; }
        public List<SEMAd> RightAds { get; set; }
        public List<SEMAd> BottomAds { get; set; }

        /// <summary>
        /// 页面上是否有推广
        /// </summary>
        public bool IsHaveSemAd()
        {
            return (TopAds != null && TopAds.Count > 0) || (InlineAds != null && InlineAds.Count > 0)
                || (RightAds != null && RightAds.Count > 0) || (BottomAds != null && BottomAds.Count > 0);
        }
    }

    /// <summary>
    /// 一条推广：标题、描述、显示网址、链接与所在位置的名次（从 1 起）
    /// </summary>
    public class SEMAd
    {
        public string HeadLine { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string DisplayUrl { get; set; } = string.Empty;
        public string Adhref { get; set; } = string.Empty;
        public int Position { get; set; }
    }
}

namespace Pro.PromotePlatformBaidu
{
    /// <summary>
    /// 推广所在的位置：左侧（上方与正文中）或右侧
    /// </summary>
    public enum PostionType
    {
        Left,
        Right
    }
}
