/*
 * Reads the tag-relation rows of a backup and maps one relation back to its backed-up tags.
 * GetTabsByTabRelation calls GetTabIdsByTabRelation to turn a relation id into tag ids, then loads
 * the tag detail rows with those ids from the same backup.
 */
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding.SQLite;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    public class BKTabRelationBackupDetail : BKTabRelationBackupDetailBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKTabRelationBackupDetail> GetTabRelDetailByBackupuuid(DBKey key, string uuid)
        {
            return BKTabRelationBackupDetail.GetList(key, new List<SqlWhere>()
            {
                new SqlWhere( ){ ColumnName=ColumnName.EKTabRelationBackupDetail.Backupuuid.ToString(), Search= SearchSign.Equal,Value=uuid}
            });

        }

        /// <summary>
        /// Both queries also filter on backupuuid because the same TabID or TabRelationID can be
        /// stored under several backups; without it rows from other backups would be mixed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKTabBackupDetail> GetTabsByTabRelation(DBKey key, string backupuuid, long relationId)
        {
            // 获取关系表
            List<long> TabIds=GetTabIdsByTabRelation(key, backupuuid, relationId);
           //  人群列表
            return BKTabBackupDetail.GetList(key, new List<SqlWhere>()
            {
                new SqlWhere() {ColumnName=ColumnName.EKTabBackupDetail.TabID.ToString(), Search= SearchSign.IN,Value=TabIds.ToArray(),Connection=ConnectionSign.AND},
                new SqlWhere() {ColumnName=ColumnName.EKTabBackupDetail.Backupuuid.ToString(), Search= SearchSign.Equal,Value=backupuuid,Connection=ConnectionSign.AND}
            });
        }

        /// <summary>
        /// Only the TabID column is requested, and the result is never null: no rows, or a null
        /// list, give an empty list, while relation 7 stored with tags 3 and 5 gives [3, 5].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<long> GetTabIdsByTabRelation(DBKey key, string backupuuid, long relationId)
        {
            // 获取关系表

            List<MKTabRelationBackupDetail> lsRelation = BKTabRelationBackupDetail.GetList(key, new List<SqlWhere>()
            {
                new SqlWhere() {ColumnName=ColumnName.EKTabRelationBackupDetail.TabRelationID.ToString(), Search= SearchSign.Equal,Value=relationId,Connection=ConnectionSign.AND},
                new SqlWhere() {ColumnName=ColumnName.EKTabRelationBackupDetail.Backupuuid.ToString(), Search= SearchSign.Equal,Value=backupuuid,Connection=ConnectionSign.AND}
            },null,null,null,ColumnName.EKTabRelationBackupDetail.TabID);

            List<long> TabIds = new List<long>();
            if (lsRelation != null && lsRelation.Count > 0)
                foreach (var item in lsRelation)
                    TabIds.Add(item.TabID);
            return TabIds;
        }
    }
}
