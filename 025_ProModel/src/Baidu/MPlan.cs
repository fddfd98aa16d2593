using Pro.Model.Enum;

namespace Pro.Model.Baidu
{
    /// <summary>
    /// A Baidu account with its registered domain, as the account lists show it.
    /// </summary>
    public class VAccount : MAccount
    {
        public string RegDomain { get; set; }
    }

    /// <summary>
    /// A Baidu plan of the desktop program's local data with its mobile (PriceRatio) and PC
    /// (PCPriceRatio) price ratios, their backups and tags; the Is* flags mark the fields an update
    /// writes.
    /// </summary>
    public class MPlan
    {
        public string Planuuid { get; set; }
        public long CampaignId { get; set; }
        public string PlanName { get; set; }
        public int BidPreferBackup { get; set; }
        public double PriceRatio { get; set; }
        public double PriceRatioBackup { get; set; }
        public BaiduEnum.ColumnState PriceRatioTag { get; set; }
        public double PCPriceRatio { get; set; }
        public double PCPriceRatioBackup { get; set; }
        public BaiduEnum.ColumnState PCPriceRatioTag { get; set; }
        public bool IsPriceRatio { get; set; }
        public bool IsPriceRatioBackup { get; set; }
        public bool IsPriceRatioTag { get; set; }
        public bool IsPCPriceRatio { get; set; }
        public bool IsPCPriceRatioBackup { get; set; }
        public bool IsPCPriceRatioTag { get; set; }
    }

    /// <summary>
    /// A Baidu group of the desktop program's local data with the same price ratios and flags as
    /// MPlan.
    /// </summary>
    public class MGroup
    {
        public string Groupuuid { get; set; }
        public long CampaignId { get; set; }
        public long GroupId { get; set; }
        public string GroupName { get; set; }
        public double PriceRatio { get; set; }
        public double PriceRatioBackup { get; set; }
        public BaiduEnum.ColumnState PriceRatioTag { get; set; }
        public double PCPriceRatio { get; set; }
        public double PCPriceRatioBackup { get; set; }
        public BaiduEnum.ColumnState PCPriceRatioTag { get; set; }
        public bool IsPriceRatio { get; set; }
        public bool IsPriceRatioBackup { get; set; }
        public bool IsPriceRatioTag { get; set; }
        public bool IsPCPriceRatio { get; set; }
        public bool IsPCPriceRatioBackup { get; set; }
        public bool IsPCPriceRatioTag { get; set; }
    }
}
