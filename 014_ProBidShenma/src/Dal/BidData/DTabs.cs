/*
 * Builds SQLite commands for the TabInfo table: a parameterized insert of a tab's name, ID type
 * and color, and a query for the largest TabID. Both methods only assemble an ICommand around the
 * given connection and return it, so running the command and reading its result is up to the
 * caller.
 */
using Pro.BidShenma.Model;
using Pro.BidShenma.Model.BidData;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.BidSqlite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    public class DTabs : DTabsBase
    {
        public virtual ICommand GetInsertNewTabCommand(DbConnection connection, MTabs model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> myParams = new List<SQLiteParameter>();
            // Each placeholder is "@" plus the column name, and each SQLiteParameter below uses
            // the bare column name as ParameterName, so the three pairs must stay in step. TabID
            // is not in the column list.
            sql = " INSERT INTO TabInfo ( " + MTabs.GetColumnString(ColumnName.ETabs.TabName)
                      + ", " + MTabs.GetColumnString(ColumnName.ETabs.IDType)
                      + ", " + MTabs.GetColumnString(ColumnName.ETabs.TabColor)
                      + " ) VALUES ( @" + MTabs.GetColumnString(ColumnName.ETabs.TabName)
                      + ",@" + MTabs.GetColumnString(ColumnName.ETabs.IDType)
                      + ",@" + MTabs.GetColumnString(ColumnName.ETabs.TabColor) + " )";
            myParams.Add(new SQLiteParameter()
            {
                ParameterName = MTabs.GetColumnString(ColumnName.ETabs.TabName),
                Value = (object)model.TabName
            });
            // The (int) cast stores IDType as its integer value, not as text.
            myParams.Add(new SQLiteParameter()
            {
                ParameterName = MTabs.GetColumnString(ColumnName.ETabs.IDType),
                Value = (object)((int)model.IDType)
            });
            myParams.Add(new SQLiteParameter()
            {
                ParameterName = MTabs.GetColumnString(ColumnName.ETabs.TabColor),
                Value = (object)model.TabColor
            });
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql,
                Parameters = myParams.ToArray()
            };
        }
        public virtual ICommand GetLastInsertTabCommand(DbConnection connection)
        {
            string sql = string.Empty;
            // On an empty TabInfo, max(TabID) still returns one row, holding NULL, rather than no
            // rows.
            sql = "select  max(TabID) from  TabInfo ";
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql
            };
        }
    }
}
