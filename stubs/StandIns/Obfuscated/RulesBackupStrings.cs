// Stand-in for the obfuscator's string tables of the Shenma rule-backup detail layer (BKRulesBackupDetail):
// each entry hands back its own name as text; no entry is decoded.
namespace Pro.BidShenma.Common.DataGrid
{
    /// <summary>
    /// The log texts of the rule-backup detail layer, one property per entry.
    /// </summary>
    public static class ColumnName
    {
        public static string Backup_Detail_172 => nameof(Backup_Detail_172);
        public static string Backup_Detail26 => nameof(Backup_Detail26);
        public static string KeywordPlanDataTask_185 => nameof(KeywordPlanDataTask_185);
    }
}

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// The SQL texts of the rule-backup detail layer, one property per entry.
    /// </summary>
    public static class DTagString
    {
        public static string Select_1 => nameof(Select_1);
        public static string sql_1 => nameof(sql_1);
    }
}
