using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidSogou.Model.BidData;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;
using EBidKeyword = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword;

namespace Pro.BidSogou.Bll.BidData
{
    public partial class BBidKeyword
    {
        /// <summary>
        /// 把标签 oldTab 上的关键词都移到标签 newTab。
        /// </summary>
        public static bool Update(DBKey dbKey, long oldTab, long newTab)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetUpdateTabsCommand(conn, oldTab, newTab));
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidKeyword.Update(tabs) Error", ex);
                return false;
            }
        }

        /// <summary>
        /// 单元里字面为 keyword 的关键词；没有时为 null。
        /// </summary>
        public static MBidKeyword GetKeywordModel(DBKey dbKey, MGroup group, string keyword)
        {
            if (group == null || string.IsNullOrEmpty(keyword)) return null;
            List<MBidKeyword> list = GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeyword.GroupID.ToString(), Search = SearchSign.Equal, Value = group.GroupID },
                new SqlWhere { ColumnName = EBidKeyword.Keyword.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = keyword }
            });
            return list == null ? null : list.FirstOrDefault();
        }

        /// <summary>
        /// 列表上正在显示的行（按关键词内码）。
        /// </summary>
        public static ConcurrentDictionary<long, MBidKeywordView> GetCurrDisplayDataDic()
        {
            return mCacheDictionary;
        }
    }
}
