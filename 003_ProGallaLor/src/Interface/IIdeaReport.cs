/*
 * Defines the smallest report contract: a connection by DBKey, an insert builder for MIdeaReport
 * and ExecuteNonQuery to run it, with no query members.
 */
using System.Data.Common;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IIdeaReport
    {
        DbConnection GetDbConnection(DBKey key);
        int ExecuteNonQuery(ICommand ICommand);
        ///<summary>
        /// 生成Insert本地创意分日报表sql语句。
        /// </summary>
        ICommand GetInsertCommand(DbConnection connection, MIdeaReport mbidding);
    }
}
