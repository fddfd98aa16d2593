using Pro.BidShenma.Model.BidData;
using System.Collections.Generic;
namespace Pro.BidShenma.Client.BidKeyword.Editor
{ 
    /// <summary>
    /// 备份规则的子项
    /// </summary>
    public class RulesBackupItem
    {
        /// <summary>
        /// 备份规则详情
        /// </summary>
        public List<MKRulesBackupDetail> RulesBackupDetails;

        /// <summary>
        /// 备份批量操作的子项Tag
        /// </summary>
        public List<MTabs> Tabs;
    }
}
