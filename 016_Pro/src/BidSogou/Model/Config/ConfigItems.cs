using System.Collections.Generic;
using Pro.Bidding.Enum;

namespace Pro.BidSogou.Model.Config
{
    /// <summary>
    /// 全局竞价设置，整体以 JSON 存在一项配置（Configuuid 固定）的 Description 里。
    /// </summary>
    public class MBidSystemSet
    {
        public const string Configuuid = "BidSogouSystemSet";

        /// <summary>
        /// 出价循环间隔（分钟）。
        /// </summary>
        public int LoopInterval { get; set; }

        /// <summary>
        /// 逐步出价的间隔（秒）。
        /// </summary>
        public int StepInterval { get; set; }

        /// <summary>
        /// 改价步长达到 10 以上时，两次改价之间等待的秒数。
        /// </summary>
        public int PriceInterval { get; set; }

        /// <summary>
        /// 降价时的最低出价。
        /// </summary>
        public decimal LowerPrice { get; set; }

        /// <summary>
        /// 预警方式：0 用这里的预警价（AlarmPrice），其他值由规则自己定。
        /// </summary>
        public int BidAlarm { get; set; }

        public decimal AlarmPrice { get; set; }

        public Pro.BidSogou.DBFactory.Model.Config.AlarmSettings AlarmSetting { get; set; }

        public MBidSystemSet()
        {
            LoopInterval = 10;
            StepInterval = 5;
            PriceInterval = 5;
            LowerPrice = 0.3m;
            AlarmSetting = new Pro.BidSogou.DBFactory.Model.Config.AlarmSettings();
        }
    }

    /// <summary>
    /// 一个账户的配置项的共同部分：Configuuid 由父标识和账户 ID 组成，一个账户一项。
    /// </summary>
    public abstract class MAccountConfigItem
    {
        protected MAccountConfigItem(long accountId, string parentuuid)
        {
            AccountId = accountId;
            Configuuid = parentuuid + "_" + accountId;
        }

        public long AccountId { get; set; }

        public string Configuuid { get; set; }
    }

    /// <summary>
    /// 客户自己的推广网址（竞价时识别自己的广告）。
    /// </summary>
    public class MCompanyUrl : MAccountConfigItem
    {
        public const string ConfigParentuuid = "BidSogouCompanyUrl";

        public MCompanyUrl(long accountId) : base(accountId, ConfigParentuuid)
        {
        }

        public BidEnum.ECmpGroupBidType BidType { get; set; }

        public List<string> CompanyUrls { get; set; }

        public List<MCompanyUrlItem> CompanyItems { get; set; }
    }

    public class MCompanyUrlItem
    {
        public bool IsChecked { get; set; }

        public List<string> CompanyUrls { get; set; }

        public BidEnum.ECmpGroupBidType BidType { get; set; }
    }

    /// <summary>
    /// 竞价时排除的网址（不当作竞争对手）。
    /// </summary>
    public class MExcludeUrl : MAccountConfigItem
    {
        public const string ConfigParentuuid = "BidSogouExcludeUrl";

        public MExcludeUrl(long accountId) : base(accountId, ConfigParentuuid)
        {
        }

        public List<string> ExcludeUrls { get; set; }
    }

    /// <summary>
    /// 二级域名设置：客户的二级网址及内容匹配规则。
    /// </summary>
    public class MSecondUrl : MAccountConfigItem
    {
        public const string ConfigParentuuid = "BidSogouSecondUrl";

        public MSecondUrl(long accountId) : base(accountId, ConfigParentuuid)
        {
        }

        public bool IsOnlySecondUrl { get; set; }

        public List<string> SecondUrls { get; set; }

        public List<string> ContentRegex { get; set; }

        public bool IsContentRegex { get; set; }

        public int RegexType { get; set; }
    }

    /// <summary>
    /// 异常关键词的判定：出价高于 HighPercent 或低于 LowPercent（百分比）。
    /// </summary>
    public class MExceptionKeyword : MAccountConfigItem
    {
        public const string ConfigParentuuid = "BidSogouExceptionKeyword";

        public MExceptionKeyword(long accountId) : base(accountId, ConfigParentuuid)
        {
        }

        public int HighPercent { get; set; }

        public int LowPercent { get; set; }
    }

    /// <summary>
    /// 加入极速竞价的广告账户（以 JSON 存在配置明细的 Description 里，密码已加密）。
    /// </summary>
    public class MBAcountAddOfJeson
    {
        public long AccountID { get; set; }

        public string AccountName { get; set; }

        public string Password { get; set; }

        public BidEnum.EAccountType AccountType { get; set; }

        public string Question { get; set; }

        public long QuestionId { get; set; }

        public string LoginMobile { get; set; }

        public string Token { get; set; }
    }

    /// <summary>
    /// 配置明细里的一个已加账户：明细标识、启停（ItemType）和账户本身。
    /// </summary>
    public class MBAccountAddItem
    {
        public string Itemuuid { get; set; }

        public int ItemType { get; set; }

        public MBAcountAddOfJeson AcountItem { get; set; }
    }
}
