/*
 * Reads group rows from the SQLite database named by a DBKey, either all groups belonging to a set
 * of plans or a single group by id, through the shared mDGroup data access object.
 */
using Pro.Bidding.Model;
using Pro.BidSogou.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidTaskRecord;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidSqlite.DBLog;
using System.Data.Common;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;
namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// Group写入数据库方法，可以被View层调用
    /// </summary> 
    public class BGroup : BGroupBase
    {
        /// <summary>
        /// 通过Planids获取推广组列表
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="planIds"></param>
        /// <returns></returns>
        public static List<MGroup> GetListByPlanIds(DBKey dbKey, List<string> planIds)
        {
            // Any failure, including a null planIds list whose ToArray call throws, is swallowed
            // without logging and returns null.
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // A single IN condition on PlanID matches groups from any of the given plans; the
                // list is copied to an array to serve as the condition value.
                List<SqlWhere> listWhere = new List<SqlWhere>() { new SqlWhere() {
                Connection =  ConnectionSign.AndAlso, 
                ColumnName= ColumnName.EGroup.PlanID.ToString(),
                Search =   SearchSign.In, 
                Value= planIds.ToArray() } };
                // No EGroup value is passed, so every column is read.
                return mDGroup.GetList(connection, listWhere, null, null, null);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 根据Id获取群组信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="Groupid"></param>
        /// <returns></returns>
        public static MGroup GetMGroupByID(DBKey key, long Groupid, params ColumnName.EGroup[] columns)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);

                List<SqlWhere> listWhere = new List<SqlWhere>();
                listWhere.Add(new SqlWhere()
                {
                    ColumnName = ColumnName.EGroup.GroupID.ToString(),
                    Connection = ConnectionSign.AndAlso,
                    Value = Groupid,
                    Search = SearchSign.Equal
                });

                // columns is passed through so the caller can limit which columns are read; the
                // first row matching GroupID is returned, or null when none match or when an
                // exception occurs, which is logged with message 10014.
                List<MGroup> lstMgroup = mDGroup.GetList(connection, listWhere, null, null, null, columns);
                if (lstMgroup != null && lstMgroup.Count > 0)
                    return lstMgroup[0];
                return null;
            }
            catch (Exception exp)
            {
                DBSqliteLog.BLL.Print.Error(BidMessageHelper.FormatMessage(10014), exp);
                return null;
            }
        }
    }
}
