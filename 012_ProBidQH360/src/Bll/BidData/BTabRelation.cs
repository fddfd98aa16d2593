/*
 * Manages tab relations, where each relation is a TabRelationID shared by one row per member
 * TabID. The methods build SqlWhere lists and pass them to inherited BTabRelationBase methods, or
 * to BTabsBase and BBidKeywordRulesBase when they need tab records or rules. CreateNewTabRelation
 * is the one method here that assigns new relation IDs: it gets an ID from mDTabRelation.GetNewID
 * inside a static lock and inserts a row for each tab. HaveArrangement looks up rules whose Tabs
 * column holds a relation ID. ClearLocTabRelations deletes with no conditions and then puts back a
 * single row with relation 0 and tab 0.
 */
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidQH360.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Pro.BidQH360.Bll.BidData
{
    public class BTabRelation: BTabRelationBase
    {
        /// <summary>
        /// The lock is static and shared by every DBKey. It keeps getting a new ID and inserting
        /// its rows as one step within this process, so two concurrent creators cannot receive the
        /// same ID between those two calls.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// Removes one membership row: the row must match both the relation ID and the tab ID.
        /// </summary>
        public static bool Delete(DBKey key, long relid, long tabid)
        {
            return BTabRelationBase.Delete(key,
                    new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = ETabRelation.TabRelationID.ToString(),
                            Search = SearchSign.等于,
                            Connection = ConnectionSign.与,
                            Value = relid,
                        },
                        new SqlWhere()
                        {
                            ColumnName = ETabRelation.TabID.ToString(),
                            Search = SearchSign.等于,
                            Connection = ConnectionSign.与,
                            Value = tabid
                        }
                    }
            );
        }

        /// <summary>
        /// Same as the single-tab overload, except that TabID is matched against the whole tabids
        /// array through 包含.
        /// </summary>
        public static bool Delete(DBKey key, long relid, List<long> tabids)
        {
            return BTabRelationBase.Delete(key,
                    new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            ColumnName = ETabRelation.TabRelationID.ToString(),
                            Search = SearchSign.等于,
                            Connection = ConnectionSign.与,
                            Value = relid,
                        },
                        new SqlWhere()
                        {
                            ColumnName = ETabRelation.TabID.ToString(),
                            Search = SearchSign.包含,
                            Connection = ConnectionSign.与,
                            Value = tabids.ToArray()
                        }
                    }
            );
        }

        /// <summary>
        /// 根据tabs查
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabs"></param>
        /// <returns></returns>
        public static MTabRelation GetTabRelationByTabs(DBKey key, List<long> tabs)
        {
            // Unlike the other methods, this one takes a raw connection from ManagerConnection and
            // hands the lookup to mDTabRelation.
            DbConnection dbConn = ManagerConnection.GetSQLiteConnection(key);
            return mDTabRelation.GetTabRelationByTabs(dbConn, tabs);
        }

        /// <summary>
        /// 获取分排相关的表格
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabs"></param>
        public static List<MTabRelation> GetTabRelationHaveTab(DBKey key, long tabs)
        {
            return
                GetList(
                    key,
                    new List<SqlWhere>()
                    {
                        new SqlWhere()
                        {
                            // This is the only condition and it sets no Connection, unlike the
                            // condition lists in Delete.
                            ColumnName = ETabRelation.TabID.ToString(),
                            Search = SearchSign.等于,
                            Value = tabs
                        }
                    }
                );
        }

        /// <summary>
        /// 根据分排获取关系下的表格
        /// </summary>
        /// <param name="key"></param>
        /// <param name="relationId"></param>
        /// <returns></returns>
        public static List<MTabs> GetTabsByTabRelation(DBKey key, long relationId)
        {
            // This is a two-step lookup. It first collects the relation's tab IDs, then loads the
            // MTabs records whose TabID is in that list. A relation with no rows passes an empty
            // array to the 包含 condition.
            List<long> tabs = GetTabIdsByTabRelation(key, relationId);
            return BTabsBase.GetList(key,
                new List<SqlWhere>() { new SqlWhere()
                {
                    ColumnName = ETabs.TabID.ToString(),
                    Search = SearchSign.包含,
                    Value = tabs.ToArray()
                } });
        }

        /// <summary>
        /// 根据分排ID获取下属的表格ID
        /// </summary>
        /// <param name="key"></param>
        /// <param name="relationId"></param>
        /// <returns></returns>
        public static List<long> GetTabIdsByTabRelation(DBKey key, long relationId)
        {
            // Only the TabID column is requested. The order, group and limit arguments are passed
            // as null.
            List<MTabRelation> tabRels = BTabRelationBase.GetList(
                key,
                new List<SqlWhere>() {
                    new SqlWhere()
                    {
                        ColumnName = ETabRelation.TabRelationID.ToString(),
                        Search = SearchSign.等于,
                        Value = relationId
                    }
                },
                null, null, null, new ETabRelation[] { ETabRelation.TabID });

            List<long> tabids = new List<long>();
            // A null or empty result gives an empty list, so the caller never receives null from
            // here.
            if (tabRels != null && tabRels.Count > 0)
            {
                foreach (var tr in tabRels)
                    tabids.Add(tr.TabID);
            }

            return tabids;
        }

        /// <summary>
        /// 批量根据分排ID获取下属的表格ID
        /// </summary>
        /// <param name="key"></param>
        /// <param name="relationIds"></param>
        /// <returns></returns>
        public static List<long> GetTabIdsByTabRelations(DBKey key, List<long> relationIds)
        {
            List<MTabRelation> tabRels = BTabRelationBase.GetList(
                key,
                new List<SqlWhere>() {
                    new SqlWhere()
                    {
                        ColumnName = ETabRelation.TabRelationID.ToString(),
                        Search = SearchSign.包含,
                        Value = relationIds.ToArray()
                    }
                },
                null, null, null, new ETabRelation[] { ETabRelation.TabID });

            List<long> tabids = new List<long>();
            if (tabRels != null && tabRels.Count > 0)
            {
                foreach (var tr in tabRels)
                    tabids.Add(tr.TabID);
            }

            // Distinct is needed because one tab can belong to several of the requested relations.
            // For example, relations 3 with tabs {10, 11} and 4 with tabs {11, 12} return [10, 11,
            // 12], in the order each ID is first seen.
            return tabids.Distinct().ToList();
        }


        /// <summary>
        /// 创建新的TabRelation，关系ID自增一
        /// 返回Model以保证TabRelationID是最新的
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabs"></param>
        /// <param name="oTabRelation"></param>
        /// <returns></returns>
        public static bool CreateNewTabRelation(DBKey key, List<long> tabs, out MTabRelation oTabRelation)
        {
            // oTabRelation is created before the lock so it is non-null even when the method
            // returns false. Only TabRelationID is ever filled in on it.
            oTabRelation = new MTabRelation();
            lock (lockObj)
            {
                DbConnection dbConn = ManagerConnection.GetSQLiteConnection(key);
                // GetNewID returns -1 to signal failure; in that case nothing is inserted and the
                // method returns false.
                long newTabRelationId = mDTabRelation.GetNewID(dbConn);
                if (newTabRelationId == -1) return false;

                List<MTabRelation> ModelList = new List<MTabRelation>();
                // Each tab gets its own row under the same new ID. For example, tabs [5, 7] with
                // new ID 12 give the rows (12, 5) and (12, 7).
                foreach (long tabId in tabs)
                    ModelList.Add(new MTabRelation() { TabRelationID = newTabRelationId, TabID = tabId });

                BTabRelationBase.Insert(key, ModelList);
                oTabRelation.TabRelationID = newTabRelationId;

                return true;
            }
        }

        /// <summary>
        /// 判断某个TabRelationID是否已经安排，已安排的TabRelationID需要另外移动到0
        /// </summary>
        /// <param name="key"></param>
        /// <param name="rel"></param>
        /// <returns></returns>
        public static bool HaveArrangement(DBKey key, long rel)
        {
            // Only existence matters here, so the query fetches at most one rule and only its Tabs
            // column.
            List<MBidKeywordRules> ruleList = BBidKeywordRulesBase.GetList(key,
                new List<SqlWhere>() {
                    new SqlWhere(){
                        ColumnName = EBidKeywordRules.Tabs.ToString(),
                        Search = SearchSign.等于,
                        Value = rel
                    }
                }, limit: new SqlLimit() { Index = 0, Length = 1 }, columns: EBidKeywordRules.Tabs);

            if (ruleList != null && ruleList.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 根据tabid获取关系id
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabs"></param>
        /// <returns></returns>
        public static List<long> GetRelationIds(DBKey key, List<int> tabs)
        {
            // A null or empty tab list is replaced by a one-element list holding -1, so the 包含
            // condition always gets at least one value. The caller's own list is not modified.
            if (tabs == null || tabs.Count <= 0)
                tabs = new List<int> { -1 };

            List<MTabRelation> trs = BTabRelationBase.GetList(key,
                new List<SqlWhere>() {new SqlWhere()
                {
                    ColumnName = ETabRelation.TabID.ToString(),
                    Search=SearchSign.包含,
                    Value = tabs.ToArray(),
                }},
                group: new SqlGroup() { ColumnName = new string[] { ETabRelation.TabRelationID.ToString() } },
                columns: new ETabRelation[] { ETabRelation.TabRelationID }
                );
            List<long> relids = new List<long>();
            foreach (var tr in trs)
                relids.Add(tr.TabRelationID);

            return relids;
        }

        /// <summary>
        /// 获取所有的表格关系ID
        /// </summary>
        /// <param name="dbkey"></param>
        /// <returns></returns>
        public static List<MTabRelation> GetAllRels(DBKey dbkey)
        {
            // With no conditions this returns every row, one per relation and tab pair, not one
            // per distinct relation ID.
            return BTabRelationBase.GetList(dbkey);
        }
        public static bool ClearLocTabRelations(DBKey key)
        {
            bool ok = true;

            // The method stops at the first failed step. If the delete succeeds and the insert
            // fails, the table is left without the 0/0 row.
            ok = BTabRelationBase.Delete(key, new List<SqlWhere>());
            if (!ok) return ok;
            ok = BTabRelationBase.Insert(key, new MTabRelation() { TabRelationID = 0, TabID = 0 });
            if (!ok) return ok;

            return true;
        }

    }
}
