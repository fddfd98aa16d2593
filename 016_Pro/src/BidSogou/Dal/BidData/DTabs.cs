using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.BidSogou.Model.BidData;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词标签 数据访问类；查询与写入都来自 DTabsBase。
    /// </summary>
    public class DTabs : DTabsBase
    {
        /// <summary>
        /// 插入一个标签，UUID 由库自增；TabID 大于 0 时照用（线上同步来的标签），否则取同类标签的下一个编号。
        /// </summary>
        public ICommand GetInsertNewTabCommand(DbConnection connection, MTabs model)
        {
            SogouSchema.Ensure(connection);
            string sqlText = "insert into [Tabs]([TabID],[TabName],[IDType],[TabColor]) values ("
                + "case when @TabID > 0 then @TabID else (select ifnull(max([TabID]),0)+1 from [Tabs] where [IDType]=@IDType) end,"
                + "@TabName,@IDType,@TabColor)";
            List<SQLiteParameter> paramList = new List<SQLiteParameter>
            {
                new SQLiteParameter() { ParameterName = "TabID", Value = model.TabID },
                new SQLiteParameter() { ParameterName = "TabName", Value = model.TabName },
                new SQLiteParameter() { ParameterName = "IDType", Value = (int)model.IDType },
                new SQLiteParameter() { ParameterName = "TabColor", Value = model.TabColor }
            };
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 这个连接上最后插入的那个标签行。
        /// </summary>
        public ICommand GetLastInsertTabCommand(DbConnection connection)
        {
            SogouSchema.Ensure(connection);
            return new ICommand() { Connection = connection, SqlText = "select [UUID],[TabID],[TabName],[IDType],[TabColor] from [Tabs] where [UUID] = last_insert_rowid()" };
        }
    }
}
