using Pro.BidShenma.Model.BidData;
using System.Collections.Generic;

namespace Pro.BidShenma.AccountManager.Backup
{
    /// <summary>
    /// Saved copy of one account's trigger rules, matching labels and label relations, kept
    /// together as one backup unit.
    /// </summary>
    public class TabsBackupItem
    {
        /// <summary>
        /// 所有触发标签备份信息
        /// </summary>
        public List<MKTabRuleBackupDetail> RulesBackupDetails { get; set; }
        /// <summary>
        /// 所有匹配标签备份信息
        /// </summary>
        public List<MKTabBackupDetail> Tabs { get; set; }

        /// <summary>
        /// 所有关系备份信息
        /// </summary>
        public List<MKTabRelationBackupDetail> TabRelations { get; set; }
        /// <summary>
        /// 是否为空（空表示用户未创建任何标签
        /// </summary>
        public bool IsNull
        {
            get
            {
                // The copy counts as empty only when all three lists are null or have no items.
                return !((this.RulesBackupDetails != null && this.RulesBackupDetails.Count > 0) || (this.Tabs != null && this.Tabs.Count > 0) || (this.TabRelations != null&&this.TabRelations.Count>0));
            }
        }
    }

    /// <summary>
    /// 标签关系分析
    /// </summary>
    public class TabRelationsAnalyModel
    {
        /// <summary>
        /// 关系ID
        /// </summary>
        public long RelationId { get; set; }

        /// <summary>
        /// 该关系包含的标签
        /// </summary>
        public List<MKTabRelationBackupDetail> TabRelations { get; set; }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="relationid"></param>
        /// <param name="backupuuid"></param>
        /// <param name="tabdetails"></param>
        public TabRelationsAnalyModel(long relationid,string backupuuid,List<MKTabBackupDetail> tabdetails)
        {
            this.RelationId=relationid;
            this.TabRelations = new List<MKTabRelationBackupDetail>();
            // A null tabdetails throws here; an empty list leaves TabRelations empty but not null.
            foreach (var item in tabdetails)
            {
                MKTabRelationBackupDetail mctb = new MKTabRelationBackupDetail();
                mctb.TabID = item.TabID;
                mctb.Backupuuid=backupuuid;
                // Every link carries the same relation ID and backup identifier, so all labels
                // passed in belong to one group.
                mctb.TabRelationID = relationid;
                this.TabRelations.Add(mctb);
            }
        }
    }
}
