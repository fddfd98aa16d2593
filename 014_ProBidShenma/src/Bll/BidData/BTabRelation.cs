/*
 * Manages relation groups, rows that bind one TabRelationID to several TabIDs. It can delete them,
 * look them up in either direction and create a new group. CreateNewTabRelation gets a new ID and
 * inserts one row per tab under a shared static lock. Lookups go through the base GetList with
 * SqlWhere filters and often read only one column. GetTabsByTabRelation chains two queries, first
 * turning a relation ID into tab IDs and then loading the matching MTabs rows. HaveArrangement
 * checks the keyword-rules table for a reference to a relation.
 */
using Pro.Bidding.SQLite;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using System.Collections.Generic;
using System.Linq;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 区域关系BLL
    /// </summary>
    public class BTabRelation : BTabRelationBase
    {
        /// <summary>
        /// This single static object is shared by every call to CreateNewTabRelation in the
        /// process, so ID allocation and insertion run one at a time.
        /// </summary>
        static object lockTabRelation = "dtpv20o";
        /// <summary>
        /// 删除TabRelation信息
        /// </summary>
        public static bool Delete(DBKey key, long relid, long tabid)
        {
            // Both conditions are joined with And, so only the row pairing this relation with this
            // exact tab is removed.
            return Delete(key, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.ETabRelation.TabRelationID.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.And, Value = relid }
                , new SqlWhere() { ColumnName = ColumnName.ETabRelation.TabID.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.And, Value =tabid } });
        }
      
        /// <summary>
        /// 删除TabRelation信息
        /// </summary>
        public static bool Delete(DBKey key, long relid, List<long> tabids)
        {
            // Removes every row of relation relid whose TabID is in tabids, using an In condition
            // over the list's array.
            return Delete(key, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.ETabRelation.TabRelationID.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.And, Value = relid }
                , new SqlWhere() { ColumnName = ColumnName.ETabRelation.TabID.ToString(), Search = SearchSign.In, Connection = ConnectionSign.And, Value = tabids.ToArray() } });
        }

      



        /// <summary>
        /// 根据区域组编号获取有没有重复
        /// </summary>
        public static MTabRelation GetTabRelationByTabs(DBKey key, List<long> tabs)
        {
            // Bypasses the base GetList and hands a raw SQLite connection to mDTabRelation, which
            // does the matching.
            var db = ManagerConnection.GetSQLiteConnection(key);
            return mDTabRelation.GetTabRelationByTabs(db, tabs);
        }

        /// <summary>
        /// 获取拥有tab的区域关系
        /// </summary>
        public static List<MTabRelation> GetTabRelationHaveTab(DBKey key, long tabs)
        { 
            // Finds every relation row containing the given tab; the parameter named tabs is a
            // single tab ID.
            return GetList(key, new List<SqlWhere>()
            { 
                new SqlWhere(){ColumnName=ColumnName.ETabRelation.TabID.ToString(),Search=SearchSign.Equal,Value=tabs}
            }, null, null, null);
        }



        /// <summary>
        /// 根据区域关系编号获取区域组
        /// </summary>
        public static List<MTabs> GetTabsByTabRelation(DBKey key, long relationId)
        {
            // The first query resolves the relation to its distinct tab IDs, and the second loads
            // those tabs with an In filter.
            List<long> listTabid = GetTabIdsByTabRelation(key, relationId);
            return BTabsBase.GetList(key, new List<SqlWhere>()
            {
                new SqlWhere(){ColumnName=ColumnName.ETabs.TabID.ToString(),Search=SearchSign.In,Value=listTabid.ToArray()}
            }, null, null, null); 
        }


        /// <summary>
        /// 获取全部区域编号
        /// </summary>
        public static List<long> GetTabIdsByTabRelations(DBKey key, List<long> relationIds)
        {
            List<MTabRelation> lst = GetList(key, new List<SqlWhere>()
            {
                new SqlWhere(){ColumnName=ColumnName.ETabRelation.TabRelationID.ToString(),Search=SearchSign.In,Value=relationIds.ToArray()}
            }, null, null, null, new ColumnName.ETabRelation[]
            {
                ColumnName.ETabRelation.TabID,
            });
            List<long> lstTemp = new List<long>();
            if (lst != null && lst.Count > 0)
            {
                foreach (MTabRelation x in lst)
                { 
                    lstTemp.Add(x.TabID);  
                }
            }
            // Duplicates across relations are removed at the end; for example, relations holding
            // tabs {5,6} and {6,7} give [5,6,7].
            return lstTemp.Distinct().ToList();
        }

        /// <summary>
        /// 获取全部区域编号
        /// </summary>
        public static List<long> GetTabIdsByTabRelation(DBKey key, long relationId)
        {
            List<MTabRelation> lst = GetList(key, new List<SqlWhere>()
            {
                new SqlWhere(){ColumnName=ColumnName.ETabRelation.TabRelationID.ToString(),Search=SearchSign.Equal,Value=relationId}
            }, null, null, null, new ColumnName.ETabRelation[]
            {
                ColumnName.ETabRelation.TabID,
            });
            List<long> lstTemp = new List<long>();
            if (lst != null && lst.Count > 0)
            {
                foreach (MTabRelation x in lst)
                {
                    // Duplicates are skipped as they arrive, so the result keeps first-seen order;
                    // rows with tabs 4, 9, 4 give [4, 9].
                    if (lstTemp.Contains(x.TabID) == false)
                        lstTemp.Add(x.TabID);
                }
            }
            return lstTemp;
        }

        /// <summary>
        /// 创建新的区域组
        /// </summary>
        public static bool CreateNewTabRelation(DBKey key, List<long> tabs, out MTabRelation oTabRelation)
        {
            oTabRelation = new MTabRelation();
            // Getting the ID and inserting its rows stay inside the lock, so two callers in this
            // process cannot both take the same new ID before either inserts.
            lock (lockTabRelation)
            {
                var db = ManagerConnection.GetSQLiteConnection(key);
                var id = mDTabRelation.GetNewID(db);
                // An ID of -1 aborts with false, and oTabRelation is left with its default
                // TabRelationID.
                if (id == -1)
                    return false;
                List<MTabRelation> dbtabrelation = new List<MTabRelation>();
                // Each tab becomes one row under the shared ID; with tabs [3,8] and ID 12 the rows
                // are (12,3) and (12,8). An empty list inserts nothing but still returns true.
                foreach (var item in tabs)
                    dbtabrelation.Add(new MTabRelation() { TabRelationID = id, TabID = item });
                BTabRelationBase.Insert(key, dbtabrelation);

                oTabRelation.TabRelationID = id;
            }
            return true;
        }
        /// <summary>
        /// 是否布置，即判断规则
        /// </summary>
        public static bool HaveArrangement(DBKey key, long rel)
        {
            // Fetches at most one rule row whose Tabs column equals the relation ID, reading only
            // that column, because existence is all that is needed.
            List<MBidKeywordRules> listKeywordRules = BBidKeywordRulesBase.GetList(key, new List<SqlWhere> {
                    new SqlWhere(){ColumnName=ColumnName.EBidKeywordRules.Tabs.ToString(),Search=SearchSign.Equal,Value=rel}
                }, null, null, new SqlLimit { Index = 0, Length = 1 }, ColumnName.EBidKeywordRules.Tabs);
            if (listKeywordRules != null && listKeywordRules.Count > 0)
                return true;
            return false;
        }

        public static List<long> GetRelationIds(DBKey key, List<int> tabs)
        {
            // A null or empty list is replaced by {-1}, so the In condition below always has at
            // least one value.
            if (tabs == null || tabs.Count <= 0)
                tabs = new List<int> { -1 };


            // Grouping by TabRelationID returns each relation once, even when it contains several
            // of the given tabs; a relation matches if it holds any of them.
            List<MTabRelation> lstTabRelation = GetList(key, new List<SqlWhere> { new SqlWhere { ColumnName = ColumnName.ETabRelation.TabID.ToString(), Search = SearchSign.In, Value = tabs.ToArray() } }, null, new SqlGroup { ColumnName = new string[] { ColumnName.ETabRelation.TabRelationID.ToString() } }, null, new ColumnName.ETabRelation[] { ColumnName.ETabRelation.TabRelationID });
            List<long> lstRelationId = new List<long>();
            foreach (var x in lstTabRelation)
                lstRelationId.Add(x.TabRelationID);
            return lstRelationId;
        }

        /// <summary>
        /// 获取所有区域关系
        /// </summary>
        public static List<MTabRelation> GetAllRels(DBKey dbkey)
        {
            // No filters are passed, so every relation row is returned, one entry per (relation,
            // tab) pair.
            return BTabRelationBase.GetList(dbkey, null, null, null, null);
        }
    }
}
