using Pro.Model.Enum;

namespace Pro.Model.Baidu
{
    /// <summary>
    /// A Baidu account of the desktop program's local data: its name, id, balance, domains (text
    /// of the domains, as the platform lists them) and excluded IPs (with their backup and tag).
    /// </summary>
    public class MAccount
    {
        public string Accountuuid { get; set; }
        public string AccountName { get; set; }
        public double Balance { get; set; }
        public string domains { get; set; }
        public string ExcludeIps { get; set; }
        public string ExcludeIpsBackup { get; set; }
        public BaiduEnum.ColumnState ExcludeIpsTag { get; set; }
    }
}
