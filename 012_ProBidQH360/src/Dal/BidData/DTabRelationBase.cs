/*
 * Builds parameterized SQLite statements for the tabrelation table and runs the two query paths
 * itself. The insert, update, delete and select methods only assemble an ICommand from a
 * connection, SQL text and parameters; the caller executes it. GetList and ExecuteScalar build
 * their text the same way and execute it through the inherited GetDataReader and ExecuteScalar.
 * Each statement is built in a MySqlString; where conditions and their parameters are added by
 * MySQLTools.GetWhere, which fills the builder and parameter list passed by ref. Column names come
 * from MTabRelationBase.GetColumnString, and the matching parameter names use that same string.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// 数据访问类:TabRelationBase
    /// </summary>
    public class DTabRelationBase:Pro.BidSqlite.DBSqliteManager
    {
        public const string TABLE_NAME = "TabRelation";

        /// <summary>
        /// 生成用于查询的字符串内容
        /// </summary>
        protected void getColumnsStr(ColumnName.ETabRelation[] columns,Pro.BidSqlite.MySqlString sb){
            // A null or empty column array selects every column with "*", so callers can pass
            // nothing to mean all columns.
            if(columns==null || columns.Length==0){
                sb.Append("*");
            }else{
                // Each column's enum name is wrapped in backticks and followed by a comma. For
                // example, TabRelationID and TabID give `TabRelationID`,`TabID`, after RemoveLast
                // strips the final comma.
                foreach(ColumnName.ETabRelation c in columns){
                    sb.Append("`"+c.ToString()+"`");
                    sb.Append(",");
                }
                sb.RemoveLast(",");
            }
        }


	    #region  BasicMethod<MTabRelation>
        /// <summary>
        /// 向数据库中插入一条新数据
        /// </summary>
        public virtual Pro.BidSqlite.ICommand GetInsertCommand(DbConnection connection, MTabRelation model){
		    string str=string.Empty;
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> parms=new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
            // Both columns are always inserted, with placeholders named "@" plus the column
            // string. The parameters added below are named by the column string alone.
            str= "INSERT INTO tabrelation("
			+MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID)+","
			+MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID)
			+") VALUES ("
            + "@"+MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID)+","
            + "@"+MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID)+")";
			// Values are read from the model directly, so an insert ignores the IsTabRelationID
			// and IsTabID flags that the update path checks.
			parms.Add(new System.Data.SQLite.SQLiteParameter {ParameterName = MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID),Value=model.TabRelationID});
			parms.Add(new System.Data.SQLite.SQLiteParameter {ParameterName = MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID),Value=model.TabID});
			// Nothing runs here; the returned ICommand carries the connection, text and parameters
			// for the caller to execute.
			return new Pro.BidSqlite.ICommand(){Connection=connection,SqlText=str,Parameters=parms.ToArray()};
		}

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public virtual Pro.BidSqlite.ICommand GetUpdateCommand(DbConnection connection, MTabRelation model, List<Pro.BidSqlite.SqlWhere> wheres)
        {
            Pro.BidSqlite.MySqlString str = new Pro.BidSqlite.MySqlString(2048);
            bool BFoundUpdateColumn = false;
            System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> parms = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
            str.Append("UPDATE tabrelation SET ");
            // Only columns whose Is flag is set on the model go into the SET list. Each one is
            // written as `col`=@col, followed by a comma.
            if (model.IsTabRelationID)
            {
                BFoundUpdateColumn = true;
                str.Append("`" + MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID) + "`=" + "@" + MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID) + ",");
                parms.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID), Value = model.TabRelationID });
            }
            if (model.IsTabID)
            {
                BFoundUpdateColumn = true;
                str.Append("`" + MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID) + "`=" + "@" + MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID) + ",");
                parms.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID), Value = model.TabID });
            }
            // Strips the comma left after the last assignment. For example, with only TabID
            // flagged the text becomes "UPDATE tabrelation SET `TabID`=@TabID".
            str.RemoveLast(",");

            // With no flagged column the method returns a command with empty SqlText and no
            // Parameters set. The caller gets an empty statement rather than a bare "UPDATE
            // tabrelation SET ".
            if (!BFoundUpdateColumn)
            {
                return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = "" };
            }

            if (wheres == null)
            {
                // GetWhere appends the condition text after the SET list and adds its parameters
                // to the same list. This keeps the SET parameters and the WHERE parameters in a
                // single array.
                Pro.BidSqlite.MySQLTools.GetWhere(wheres,ref str,ref parms);
            }
            else
            {
                Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref str, ref parms);
            }
            return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = str.ToString(), Parameters = parms.ToArray() };
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public virtual Pro.BidSqlite.ICommand GetDeleteCommand(DbConnection connection, List<Pro.BidSqlite.SqlWhere> wheres)
        {
            Pro.BidSqlite.MySqlString str = new Pro.BidSqlite.MySqlString();
            System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> parms = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
            // The trailing space separates the table name from whatever GetWhere appends next.
            str.Append("DELETE FROM tabrelation ");
            Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref str, ref parms);
            return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = str.ToString(), Parameters = parms.ToArray() };
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        public virtual Pro.BidSqlite.ICommand GetSelectCommand(DbConnection connection, List<Pro.BidSqlite.SqlWhere> wheres,
                    List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit,string column)
        {
            Pro.BidSqlite.MySqlString str = new Pro.BidSqlite.MySqlString();
            System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> parms = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
            // The column argument is placed verbatim into the select list, so it can be any
            // expression text such as a column list or "*".
            str.Append("select " + column + " from tabrelation ");
            Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref str, ref parms);
            // Clauses are appended in the order WHERE, group, sort, limit. The text each helper
            // returns is used as is, so any GROUP BY it produces comes before the ORDER BY.
            str.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
            str.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
            str.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));
            return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = str.ToString(), Parameters = parms.ToArray() };
        }


        /// <summary>
        /// 查询数据
        /// </summary>
        public virtual Pro.BidSqlite.ICommand GetSelectCommand(DbConnection connection, List<Pro.BidSqlite.SqlWhere> wheres,
            List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, params ColumnName.ETabRelation[] columns)
        {
            Pro.BidSqlite.MySqlString str = new Pro.BidSqlite.MySqlString();
            System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> parms = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
            str.Append("select ");
            // Matches getColumnsStr, except that names come from GetColumnString rather than the
            // enum's own name.
            if (columns == null || columns.Length == 0)
            {
                str.Append("*");
            }
            else
            {
                foreach (ColumnName.ETabRelation c in columns)
                {
                    str.Append("`" + MTabRelationBase.GetColumnString(c) + "`");
                    str.Append(",");
                }
                str.RemoveLast(",");
            }
            // Clauses follow in the same WHERE, group, sort, limit order as the string-column
            // overload.
            str.Append(" from tabrelation ");
            Pro.BidSqlite.MySQLTools.GetWhere(wheres,ref str,ref parms);
            str.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
            str.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
            str.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));
            return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = str.ToString(), Parameters = parms.ToArray() };
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<MTabRelation> GetList(DbConnection connection, List<Pro.BidSqlite.SqlWhere> wheres, 
                List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, params ColumnName.ETabRelation[] columns)
        {
		    Pro.BidSqlite.MySqlString str=new Pro.BidSqlite.MySqlString();
            System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> parms = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
            str.Append("select ");
            // getColumnsStr writes the select list into the same builder, so the columns requested
            // here decide which fields the reader can return.
            getColumnsStr(columns,str);
            str.Append(" from tabrelation ");
            Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref str, ref parms);
            str.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
            str.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
            str.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));

            System.Collections.Generic.List<MTabRelation> list = new System.Collections.Generic.List<MTabRelation>();
            // Marks which columns to read back from each row. With no columns requested every
            // entry is true, matching "*". Otherwise entries start false and only the requested
            // ones are set true. For example, columns [TabID] gives TabRelationID=false and
            // TabID=true, so the reader is never asked for a column absent from the result.
            Dictionary<ColumnName.ETabRelation,bool> DicBools = new Dictionary<ColumnName.ETabRelation, bool>();
            
            foreach(ColumnName.ETabRelation c in System.Enum.GetValues(typeof(ColumnName.ETabRelation))){
                DicBools[c] = (columns==null || columns.Length == 0);
            }
            if(columns!=null){
                foreach(ColumnName.ETabRelation c in columns){
                    DicBools[c] = true;
                }
            }

            // The rows are consumed inside the callback passed to GetDataReader. The list is
            // filled there and returned once that call finishes.
            GetDataReader(connection, new Pro.BidSqlite.ICommand(){ Connection=connection, SqlText=str.ToString(), Parameters=parms.ToArray()}, (reader) => {
                while (reader.Read())
                {
                    MTabRelation model = new MTabRelation();
                    object ojb =null;

                    if(DicBools[ColumnName.ETabRelation.TabRelationID]){
                        ojb=reader[MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabRelationID)];
                        // A DBNull value leaves the model's field unset. Otherwise the value is
                        // unboxed straight to long, which succeeds only when the reader returns a
                        // boxed Int64.
                        if(ojb !=DBNull.Value) model.SetTabRelationID((long)ojb);
                    }
                    if(DicBools[ColumnName.ETabRelation.TabID]){
                        ojb=reader[MTabRelationBase.GetColumnString(ColumnName.ETabRelation.TabID)];
                        if(ojb !=DBNull.Value) model.SetTabID((long)ojb);
                    }
                    // Each row read produces one new model, holding only the columns flagged in
                    // DicBools.
                    list.Add(model);
                }
            });
            return list;
        }

        /// <summary>
        /// 获取指定条件的行数
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<Pro.BidSqlite.SqlWhere> wheres,
                    List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, string sarchvalue)
        {
            Pro.BidSqlite.MySqlString str = new Pro.BidSqlite.MySqlString();
            System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> parms = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
            str.Append("select ");
            // sarchvalue becomes the entire select expression, for example "count(*)". The first
            // column of the first row comes back as an object.
            str.Append(sarchvalue);
            str.Append(" from tabrelation ");
            Pro.BidSqlite.MySQLTools.GetWhere(wheres,ref str,ref parms);
            str.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
            str.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
            str.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));
            // The base ExecuteScalar runs the assembled command, and its result is returned
            // unchanged and untyped for the caller to convert.
            return base.ExecuteScalar(connection, new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = str.ToString(), Parameters = parms.ToArray() });
        }
        #endregion  BasicMethod
    }
}
