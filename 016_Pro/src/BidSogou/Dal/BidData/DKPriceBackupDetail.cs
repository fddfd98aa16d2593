using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词出价备份明细 数据访问类；查询与写入都来自 DKPriceBackupDetailBase。
    /// </summary>
    public class DKPriceBackupDetail : DKPriceBackupDetailBase
    {
        /// <summary>
        /// 删除明细行；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [KPriceBackupDetail] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }
    }
}
