using System.Collections.Generic;
using Pro.BidSogou.Model.Config;

namespace Pro.BidSogou.DBFactory.Model.BidConfig
{
    /// <summary>
    /// 不参与竞价的关键词（一项配置，词存在配置明细里）。
    /// </summary>
    public class MDisBidKeywords : MAccountConfigItem
    {
        public const string ConfigParentuuid = "BidSogouDisBidKeywords";

        public MDisBidKeywords(long accountId) : base(accountId, ConfigParentuuid)
        {
            DisBidKeywords = new List<string>();
        }

        public List<string> DisBidKeywords { get; set; }
    }
}
