/*
 * Query helpers over the tab relation backup detail table. GetTabRelDetailByBackupuuid lists all
 * relation rows of one backup. GetTabsByTabRelation first asks GetTabIdsByTabRelation for the tab
 * IDs linked to one relation inside one backup. It then loads the rows for those tabs from the tab
 * backup detail table of the same backup.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System.Collections.Generic;

namespace Pro.BidQH360.Bll.BidData
{
	public class BKTabRelationBackupDetail : BKTabRelationBackupDetailBase
	{
        /// <summary>
        /// Uses a single condition, Backupuuid equal to uuid, so all relation rows of that backup
        /// are returned.
        /// </summary>
        public static List<MKTabRelationBackupDetail> GetTabRelDetailByBackupuuid(DBKey key, string uuid)
        {
            return BKTabRelationBackupDetailBase.GetList(key,
                new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = ColumnName.EKTabRelationBackupDetail.Backupuuid.ToString(),
                            Search = SearchSign.EQUAL,
                            Value = uuid,
                        }
                    });
        }

        public static List<MKTabBackupDetail> GetTabsByTabRelation(DBKey key, string backupuuid, long relationId)
        {
            // The IDs come from the relation table and are scoped to backupuuid, so only tabs
            // linked to relationId in this backup are looked up.
            List<long> ids = GetTabIdsByTabRelation(key, backupuuid, relationId);
            return BKTabBackupDetail.GetList(key,
                new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        // Both conditions restrict the result to backupuuid, so rows for the same
                        // TabID saved under other backups are excluded. Example: relation 7 in
                        // backup b1 links tabs 3 and 4, so the result is the detail rows for tabs
                        // 3 and 4 saved under b1.
                        ColumnName = ColumnName.EKTabBackupDetail.TabID.ToString(),
                        Search = SearchSign.IN,
                        Value = ids.ToArray(),
                        Connection = ConnectionSign.AND,
                    },
                    new SqlWhere()
                    {
                        ColumnName = ColumnName.EKTabBackupDetail.Backupuuid.ToString(),
                        Search = SearchSign.EQUAL,
                        Value = backupuuid,
                        Connection = ConnectionSign.AND,
                    }
                });
        }

        public static List<long> GetTabIdsByTabRelation(DBKey key, string backupuuid, long relationId)
        {
            // Matches TabRelationID equal to relationId AND Backupuuid equal to backupuuid, and
            // loads only the TabID column.
            List<MKTabRelationBackupDetail> relationWordRuleDetail = BKTabRelationBackupDetail.GetList(key,
                new List<SqlWhere>()
                            {
                                new SqlWhere()
                                {
                                    ColumnName = ColumnName.EKTabRelationBackupDetail.TabRelationID.ToString(),
                                    Search = SearchSign.EQUAL,
                                    Value = relationId,
                                    Connection = ConnectionSign.AND,
                                },
                                new SqlWhere()
                                {
                                    ColumnName = ColumnName.EKTabRelationBackupDetail.Backupuuid.ToString(),
                                    Search = SearchSign.EQUAL,
                                    Value = backupuuid,
                                    Connection = ConnectionSign.AND,
                                }

                            }, null, null, null, ColumnName.EKTabRelationBackupDetail.TabID);
            List<long> lst = new List<long>();
            // A null or empty query result yields an empty list, never null. Repeated TabIDs are
            // kept as returned.
            if (relationWordRuleDetail != null && relationWordRuleDetail.Count > 0)
            {
                foreach (MKTabRelationBackupDetail item in relationWordRuleDetail)
                    lst.Add(item.TabID);
            }
            return lst;
        }
    }
}
