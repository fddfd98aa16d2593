/*
 * Builds the column part of a SQL select for bid keywords into the caller's MySqlString, writing
 * "*" when no columns are named.
 */
using System.Linq;
using Pro.BidSqlite;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// SQLite数据库访问基类
    /// </summary>
    public partial class DBidKeywordBase:DBSqliteManager
    {

        /// <summary>
        /// 返回field 的字符串
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void getColumnsStr(Model.BidData.ColumnName.EBidKeyword[] columns,MySqlString sb)
        {
            // A null or empty array means every column is selected.
            if (columns == null || columns.Length == 0) sb.Append("*");
            else
            {
                // Each enum name is appended as " Name ,", so columns A and B produce " A , B ,".
                foreach (Model.BidData.ColumnName.EBidKeyword c in columns)
                    sb.Append(" "+c.ToString() + " ,");
                sb.RemoveLast(",");         
            }
        }
    }
}
