/*
 * Builds the column list of a SQLite query on the m_BidKeywordRules table, appending either a
 * wildcard or quoted, table-qualified column names to the caller's MySqlString.
 */
using log4net;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;

using Pro.BidSqlite;

using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Dal.BidData
{
    public partial class DBidKeywordRulesBase : DBSqliteManager
    {



        /// <summary>
        /// 拼接要查询的列
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(EBidKeywordRules[] columns, MySqlString sb)
        {
            // Null or empty columns fall back to selecting every column.
            if (columns == null || columns.Length == 0)
                sb.Append(@" * ");
            else
            {

                foreach (EBidKeywordRules column in columns)
                {
                    // Each enum name is double-quoted and prefixed with the table name, then
                    // followed by a comma.
                    sb.Append(@" ""m_BidKeywordRules"".""" + column.ToString() + @"""  ,");
                }
                // Strips the comma left after the last column.
                sb.RemoveLast(@",");
            }
        }



    }
}
