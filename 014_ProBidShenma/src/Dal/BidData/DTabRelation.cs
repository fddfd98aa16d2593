using Pro.BidShenma.Model;
using Pro.BidShenma.Model.BidData;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.BidSqlite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Data access for tbTabRelation rows, which tie one relation ID to a set of tab IDs.
    /// </summary>
    public class DTabRelation : DTabRelationBase
    {
        /// <summary>
        /// Returns a relation whose TabRelationID stays -1 when no relation holds exactly these tabs,
        /// so callers test the ID rather than null; null comes back only if the reader callback never runs.
        /// </summary>
        public MTabRelation GetTabRelationByTabs(DbConnection connection, List<long> tabs)
        {
            ICommand command = this.GetTabRelationByTabsCommand(connection, tabs);
            MTabRelation tabRelation = null;
            GetDataReader(connection, command, delegate(DbDataReader reader)
            {
                tabRelation = new MTabRelation();
                tabRelation.TabRelationID = -1;
                // Every row of each relation holding the tabs comes back; the one with as many rows
                // as tabs holds exactly these tabs ([春促] finds [春促] among [春促, 品牌] and [春促]).
                List<long> ids = new List<long>();
                while (reader.Read())
                {
                    object oTabRelationID = null;
                    oTabRelationID = reader[MTabRelation.GetColumnString(ColumnName.ETabRelation.TabRelationID)];
                    if (oTabRelationID != DBNull.Value)
                    {
                        ids.Add((long)oTabRelationID);
                    }
                }
                IGrouping<long, long> exact = ids.GroupBy(i => i).FirstOrDefault(g => g.Count() == tabs.Count);
                if (exact != null)
                    tabRelation.SetTabRelationID(exact.Key);
            });
            return tabRelation;
        }
        /// <summary>
        /// Returns the next relation ID, or -1 if the reader yields no row or the value fails to
        /// parse.
        /// </summary>
        public long GetNewID(DbConnection connection)
        {
            ICommand command = this.GetNewIDCommand(connection);
            long newid = -1;
            GetDataReader(connection, command, delegate(DbDataReader reader)
            {
                if (reader.Read())
                {
                    object ob = null;
                    ob = reader["newid"];
                    if (ob != DBNull.Value)
                    {
                        long.TryParse(ob.ToString(), out newid);
                    }
                    else
                    {
                        newid = 1;
                    }
                }
            });
            return newid;
        }
        /// <summary>
        /// Builds the lookup for a relation linked to every tab in the list; tab IDs are written
        /// into the SQL text, not bound as parameters.
        /// </summary>
        internal ICommand GetTabRelationByTabsCommand(DbConnection connection, List<long> tabIdList)
        {
            List<SQLiteParameter> m = new List<SQLiteParameter>();
            var tabIDs = new MySqlString();
            tabIDs.Append(SqlVaulesConvert.GetSqlVaules(tabIdList.ToArray()));
            tabIDs.RemoveLast(",");
            var sql = new MySqlString();
            sql.Append(" select * ");
            // HAVING count(1) equals the list length, so with tabs {3,7} a relation linked to both
            // gives count 2 and matches. A duplicate ID in the list raises the target count, and a
            // relation that also has other tabs still matches (GetTabRelationByTabs keeps only a
            // relation of exactly these tabs).
            sql.Append(" from tbTabRelation where " + ColumnName.ETabRelation.TabRelationID.ToString()
                + string.Format(" in (select TabRelationID from tbTabRelation where TabID in ({1}) group by TabRelationID having count(1)={0})", tabIdList.Count, tabIDs.ToString()));
            var command = new ICommand()
            {
                Connection = connection,
                SqlText = sql.ToString(),
                Parameters = m.ToArray()
            };
            return command;
        }
        internal ICommand GetTabRelationsByTabCommand(DbConnection connection, long tabRelationId, List<int> tabIdList)
        {
            var tabIDs = string.Empty;
            foreach (int tabid in tabIdList)
            {
                tabIDs += " and (" + MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID) + ", " + MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID)
                    + ") = (" + tabRelationId + "," + tabid + " )";
            }
            return new ICommand()
            {
                Connection = connection,
                SqlText = tabIDs
            };
        }
        /// <summary>
        /// Computing MAX+1 leaves a gap between the read and the insert, so two writers on one
        /// database could get the same ID.
        /// </summary>
        private ICommand GetNewIDCommand(DbConnection connection)
        {
            string sql = "select  Max(TabRelationID)+1 as \'newid\'  from tbTabRelation  ";
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql
            };
        }
    }
}
