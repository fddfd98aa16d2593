/*
 * Holds one backup batch's tab data as three lists (tab rules, tabs and tab relations) and tests
 * whether it is complete enough to count as non-empty. TabRelationsAnalyModel groups tabs under
 * one relation by building one relation backup entry per tab, all sharing the given relation ID
 * and backup batch ID.
 */
using Pro.BidQH360.Model.BidData;
using System.Collections.Generic;

namespace Pro.BidQH360.AccountManager.Backup
{
    /// <summary>
    /// Tab相关的备份项
    /// </summary>
    public class TabsBackupItem
    {
        public List<MKTabRuleBackupDetail> RulesBackupDetails { get; set; }
        public List<MKTabBackupDetail> Tabs { get; set; }
        public List<MKTabRelationBackupDetail> TabRelations { get; set; }

        /// <summary>
        /// 是否为空(规则、Tab、关系任一为空即视为空)
        /// </summary>
        public bool IsNull
        {
            get
            {
                // This is false only when all three lists are non-null and hold items. For
                // example, 3 rules, 2 tabs and 0 relations gives true.
                return !((this.RulesBackupDetails != null && this.RulesBackupDetails.Count > 0) &&
                    (this.Tabs != null && this.Tabs.Count > 0) &&
                     (this.TabRelations != null && this.TabRelations.Count > 0));
            }
        }

    }

    /// <summary>
    /// 关系列表分析模型
    /// </summary>
    public class TabRelationsAnalyModel
    {
        /// <summary>
        /// 关系ID
        /// </summary>
        public long RelationId { get; set; }
        /// <summary>
        /// 关系元素列表 可以使用来还原TabRelations的关系数据
        /// </summary>
        public List<MKTabRelationBackupDetail> TabRelations { get; set; }

        /// <summary>
        /// 基于关系传入的详情列表和ID初始化
        /// </summary>
        /// <param name="relationid">创建后的关系ID</param>
        /// <param name="backupuuid">备份批次ID</param>
        /// <param name="tabdetails">TAB列表</param>
        public TabRelationsAnalyModel(long relationid,string backupuuid, List<MKTabBackupDetail> tabdetails)
        {
            RelationId = relationid;
            TabRelations = new List<MKTabRelationBackupDetail>();
            // Each tab gets its own entry carrying that tab's ID. An empty tab list leaves
            // TabRelations empty, and a null list throws at the foreach.
            foreach (var item in tabdetails)
            {
                TabRelations.Add(new MKTabRelationBackupDetail()
                {
                    TabID = item.TabID,
                    Backupuuid = backupuuid,
                    TabRelationID = relationid,
                });
            }
        }
    }
}
