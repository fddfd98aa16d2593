namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// 一次推广预览请求：设备、地域与关键词。相等与散列只看 "Device|Region|Keyword" 文字，
    /// 例如 0|1000|鲜花，所以列表中的查找与移除只按这三项匹配。
    /// </summary>
    public class MQueue
    {
        /// <summary>
        /// 地域（Pro.API.RegionBiddingItem）
        /// </summary>
        public object RegionBidding { get; set; }
        public long AccountID { get; set; }
        public string Keyword { get; set; }
        public int Region { get; set; }
        public int platform { get; set; }
        public int Device { get; set; }

        public override string ToString()
        {
            return Device + "|" + Region + "|" + Keyword;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.ToString() == this.ToString();
        }
    }
}
