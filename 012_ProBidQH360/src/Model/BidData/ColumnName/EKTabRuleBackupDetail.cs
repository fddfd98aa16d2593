/*
 * Column names for each keyword's backed-up tab combination.
 */
using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public enum EKTabRuleBackupDetail
    {
        #region 注意:请不要减少以下枚举项
        //备份uuid
        Backupuuid,

        //关键词ID
        KeywordID,
        
        //关键词
        Keyword,

        //标签组合
        Tabs


        #endregion
    }
}
