using System;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidSogou.Platform
{
    /// <summary>
    /// PC、移动排名搜索本地保存类型
    /// </summary>
    public class MADPostion
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 搜索位置
        /// </summary>
        public EPostionType Postion { get; set; }

        /// <summary>
        /// 排名
        /// </summary>
        public int Ranking { get; set; }

        /// <summary>
        /// 对手搜索位置
        /// </summary>
        public EPostionType RivalsPostion { get; set; }

        /// <summary>
        /// 对手排名
        /// </summary>
        public int RivalsRanking { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// 关键词价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// 全网搜索服务任务ID（省PCID)
        /// </summary>
        public string ServiceTaskId { get; set; }

        /// <summary>
        /// PC SEO排名
        /// </summary>
        public int RankingSEO { get; set; }

        /// <summary>
        /// 上一次广告页链接
        /// </summary>
        public string PreAdUrl { get; set; }

        /// <summary>
        /// 对手链接
        /// </summary>
        public string BidUrl { get; set; }

        /// <summary>
        /// 推广者自身的链接
        /// </summary>
        public string LastAdUrl { get; set; }

        /// <summary>
        /// 获得任务的时间
        /// </summary>
        public DateTime GetADPostionTime { get; set; }

        /// <summary>
        /// GetADPostionTime and RivalsRanking are not copied, so the copy keeps their defaults:
        /// DateTime.MinValue and 0.
        /// </summary>
        public MADPostion Copy()
        {
            var info = new MADPostion();
            info.FileName = this.FileName;
            info.Postion = this.Postion;
            info.Ranking = this.Ranking;
            info.RivalsPostion = this.RivalsPostion;
            info.Keyword = this.Keyword;
            info.Price = this.Price;
            info.ServiceTaskId = this.ServiceTaskId;
            info.RankingSEO = this.RankingSEO;
            info.PreAdUrl = this.PreAdUrl;
            info.BidUrl = this.BidUrl;
            info.LastAdUrl = this.LastAdUrl;
            return info;
        }
    }
}
