/*
 * Reads group rows from the SQLite database chosen by a DBKey: either every group whose PlanID is
 * in a list, or one group by GroupID. Both methods get a connection from ManagerConnection, build
 * SqlWhere filters and pass them to mDGroup.GetList, and both return null on failure.
 */
using System.Collections.Generic;
using System.Data.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using System.Runtime.CompilerServices;
using Pro.BidSqlite;

namespace Pro.BidQH360.Bll.BidData
{
    public class BGroup : BGroupBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MGroup> GetListByPlanIds(DBKey dbKey,List<string> planIds)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                List<SqlWhere> sqlWheres = new List<SqlWhere>();
                // One Contains filter on PlanID matches any of the given ids. A null planIds list
                // throws on ToArray and so ends in the catch below.
                sqlWheres.Add(new SqlWhere
                {
                    Connection = ConnectionSign.And,
                    ColumnName = EGroup.PlanID.ToString(),
                    Search = SearchSign.Contains,
                    Value = planIds.ToArray(),
                });

                // The empty array passes no EGroup value as the column
                // selection.
                return mDGroup.GetList(conn, sqlWheres, null, null, null, new EGroup[0]);
            }
            catch
            {
                // Any failure is swallowed here without logging and returned as null.
                return null;
            }
        }

        /// <summary>
        /// 按照推广组ID获取推广组信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="Groupid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MGroup GetGroupById(DBKey key, long Groupid,params EGroup[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                List<SqlWhere> wheres = new List<SqlWhere>();
                wheres.Add(new SqlWhere()
                {
                    ColumnName = EGroup.GroupID.ToString(),
                    Connection = ConnectionSign.And,
                    Value = Groupid,
                    Search = SearchSign.Equal
                });
                // The caller's columns go straight to GetList, and only the first row returned is
                // used.
                List<MGroup> jihuaBasicModel = mDGroup.GetList(conn, wheres, null, null, null, columns);
                // A null or empty result and a logged exception both return null, so callers
                // cannot tell a missing group from a failed query.
                if (jihuaBasicModel != null && jihuaBasicModel.Count > 0)
                    return jihuaBasicModel[0];
                else
                    return null;
            }
            catch (System.Exception e)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("", e);
                return null;
            }
        }
    }
}
