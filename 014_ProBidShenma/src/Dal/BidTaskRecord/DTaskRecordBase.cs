using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidTaskRecord;

namespace Pro.BidShenma.Dal.BidTaskRecord
{
    /// <summary>
    /// Data access of the 竞价任务记录 (TaskRecord) table, layered on the shared SQLite manager.
    /// </summary>
    public class DTaskRecordBase : DBSqliteManager
    {
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MTaskRecordBase.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }
    }
}
