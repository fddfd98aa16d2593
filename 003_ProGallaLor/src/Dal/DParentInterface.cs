using Pro.GallaLor.Interface;
using System.Data;
using Pro.Common;
using Pro.GallaLor.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// 父级的接口
    /// </summary>
    public class DParentInterface:DBSqliteManager
    {
        /// <summary>
        /// 直接返回连接
        /// </summary>
        /// <returns></returns>
        public System.Data.Common.DbConnection GetDbConnection(DBKey key)
        {
            // The connection comes from ManagerConnection for the chosen database, not from this
            // instance.
            return ManagerConnection.GetSQLiteConnection(key);
           
        }
        /// <summary>
        /// 执行查询语句
        /// </summary>
        /// <param name="command"></param>
        
        public void GetDbDataReader(DBKey key,ICommand command, IDbDataReaderCallBack callback)
        {
            // The database is chosen by the enum's name string, so renaming a DBKey member changes
            // which database is used.
            GetSQLiteDataReader(key.ToString(), command, callback);
        }
        /// <summary>
        /// 执行查询语句
        /// </summary>
        /// <param name="command"></param>
        public void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback)
        {
            // Without a key, the command's own connection is used.
            GetSQLiteDataReader(command, callback);
        }
       /// <summary>
       /// 执行查询语句并返回多条记录
       /// </summary>
       /// <param name="command"></param>
        public DataTable GetDataTable(ICommand command)
        {
            DataSet dataSet = base.GetDataSet(command);

            // Only the first result table is returned; later tables from a multi-statement command
            // are dropped. Returns null when the query produced no table, so callers must check
            // for null.
            if (dataSet.Tables.Count > 0)
                return dataSet.Tables[0];
            else
                return null;
        }
    }
}
