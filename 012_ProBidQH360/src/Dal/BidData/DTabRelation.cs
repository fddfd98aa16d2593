using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName.ETabRelation;
namespace Pro.BidQH360.Dal.BidData
{
	public class DTabRelation : DTabRelationBase
    {
        /// <summary>
        /// Finds the relations holding all the given tab IDs: it groups the rows of these tabs by
        /// TabRelationID and keeps groups whose row count equals e.Count. For tabs {3, 7}, a
        /// relation with rows for 3 and 7 matches, and so does one with 3, 7 and 9
        /// (GetTabRelationByTabs keeps only a relation of exactly these tabs).
        /// </summary>
        internal ICommand GetTabRelationByTabsCommand(DbConnection c, List<long> e)
        {
            List<SQLiteParameter> d = new List<SQLiteParameter>();
            MySqlString f = new MySqlString();
            // The IN list is built by SqlVaulesConvert and spliced into the SQL text, so the
            // parameter list d stays empty.
            f.Append(SqlVaulesConvert.GetSqlVaules(e.ToArray()));
            // Drops the closing parenthesis from the converted value list, because the format
            // string below supplies its own around {1}.
            f.RemoveLast(")");
            MySqlString g = new MySqlString();
            g.Append("Select * from " + DTabRelationBase.TABLE_NAME + " where ");
            // The count equals e.Count, so duplicate IDs in e inflate the target and can stop a
            // real match.
            g.Append("TabRelationID in (Select " + ColumnName.TabRelationID.ToString() + string.Format(" from (Select TabRelationID, count(*) as cou from " + DTabRelationBase.TABLE_NAME + " where TabID in ({1}) group by TabRelationID) where cou = {0})", e.Count, f.ToString()));
            ICommand a = new ICommand();
            a.Connection = c;
            a.SqlText = g.ToString();
            a.Parameters = d.ToArray();
            return a;
        }

        /// <summary>
        /// Builds one DELETE statement per tab ID, joined with semicolons into one command. An
        /// empty tabid list gives empty SQL text.
        /// </summary>
        internal ICommand DeleteRelationByID(DbConnection connection, long tabRelationID, List<int> tabid)
        {
            string sql = string.Empty;
            foreach (int item in tabid)
            {
                sql += $"Delete From {DTabRelationBase.TABLE_NAME} where {MTabRelation.GetColumnString(ColumnName.TabRelationID)} = {tabRelationID} and {MTabRelation.GetColumnString(ColumnName.TabID)} = {item};";
            }

            ICommand command = new ICommand
            {
                Connection = connection,
                SqlText = sql
            };
            return command;
        }


        /// <summary>
        /// MAX returns one row holding NULL on an empty table, which GetNewID turns into 1.
        /// </summary>
        private ICommand GetNewTabRelationIDCommand(DbConnection c)
        {
            string h = "SELECT MAX(TabRelationID) as TabRelationID from TabRelation";
            ICommand a = new ICommand();
            a.Connection = c;
            a.SqlText = h;
            return a;
        }


        /// <summary>
        /// Always returns a model when the reader callback runs. TabRelationID stays -1 when no
        /// relation holds exactly the given tabs.
        /// </summary>
        public MTabRelation GetTabRelationByTabs(DbConnection connection, List<long> tabs)
        {
		    var a = this.GetTabRelationByTabsCommand(connection,tabs);
            MTabRelation model = null;
            GetDataReader(connection, a, delegate (DbDataReader reader)
            {
                model = new MTabRelation();
                model.TabRelationID = -1;
                // Every row of each relation holding the tabs comes back; the one with as many rows
                // as tabs holds exactly these tabs ([春促] finds [春促] among [春促, 品牌] and [春促]).
                List<long> ids = new List<long>();
                while (reader.Read())
                {
                    object obj = null;
                    obj = reader[MTabRelationBase.GetColumnString(ColumnName.TabRelationID)];
                    if (obj != DBNull.Value)
                        ids.Add((long)obj);
                }
                IGrouping<long, long> exact = ids.GroupBy(i => i).FirstOrDefault(g => g.Count() == tabs.Count);
                if (exact != null)
                    model.SetTabRelationID(exact.Key);

            });
            return model;
        }

        /// <summary>
        /// Returns the next TabRelationID (the current maximum plus one), 1 for an empty table, and
        /// -1 if no row is read or parsing fails.
        /// </summary>
        public long GetNewID(DbConnection connection)
        {
            var a = this.GetNewTabRelationIDCommand(connection);
            long newid = -1;
            GetDataReader(connection, a, delegate(DbDataReader reader)
            {
                if (reader.Read())
                {
                    object obj = null;
		            obj = reader["TabRelationID"];
		            if (obj != DBNull.Value)
		                newid = long.TryParse(obj.ToString(), out long max) ? max + 1 : -1;
		            else
		                newid = 1;
                }

            });
            return newid;
        }
	}
}
