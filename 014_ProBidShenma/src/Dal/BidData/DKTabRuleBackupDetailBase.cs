/*
 * Builds SQLite commands for the tabRuleBackupDetail table and runs reads against it through the
 * DBSqliteManager base class. Insert and update values are passed as SQLiteParameter objects named
 * after the column strings from MKTabRuleBackupDetailBase, with "@" plus that name as the
 * placeholder in the SQL. The select, delete and scalar paths assemble their clauses the same way:
 * MySQLTools.GetWhere writes the WHERE text and adds its parameters to the same list, then group,
 * sort and limit text follow. The Get…Command methods only return ICommand objects for the caller
 * to run, while GetList and ExecuteScalar run on the given connection and return results.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    public  class DKTabRuleBackupDetailBase : DBSqliteManager
    { 
		/// <summary>
		/// Writes the column list for a SELECT into sb. Null or empty columns means every column
		/// ("* "). Otherwise each enum member's ToString() name is backquoted, so {KeywordID, Tabs}
		/// gives "`KeywordID`, `Tabs`" once RemoveLast drops the final ", ".
		/// </summary>
		protected void getColumnsStr(EKTabRuleBackupDetail[] columns, MySqlString sb)
		{
			if (columns == null || columns.Length == 0)
				sb.Append("* ");
			else
			{
				foreach (EKTabRuleBackupDetail m in columns)
					sb.Append("`" + m.ToString() + "`, ");
				// Without this the SQL would read "`Tabs`,  FROM", which is a syntax error.
				sb.RemoveLast(", ");
			}
		}

        ///<summary>
        /// 新建 MKTabRuleBackupDetail 的 Insert Command
        ///</summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MKTabRuleBackupDetail model)
        {
            string sqlText = string.Empty;
            List<SQLiteParameter> paralist= new List<SQLiteParameter>();

			// All four columns are always inserted, whatever the model's Is… flags say, so fields
			// that were never set are sent as their current model values.
			sqlText = "INSERT INTO tabRuleBackupDetail (" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Backupuuid) + "," +MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.KeywordID) + "," +MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Keyword) + "," +MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Tabs) + ") VALUES (@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Backupuuid) + ",@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.KeywordID) + ",@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Keyword) + ",@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Tabs) + ")";
            // ParameterName carries no "@" while the SQL placeholder does. Parameters are added in
            // the same column order as the VALUES list.
            paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Backupuuid), Value = model.Backupuuid });
            paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.KeywordID), Value = model.KeywordID });
            paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Keyword), Value = model.Keyword });
            paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Tabs), Value = model.Tabs });

            return new ICommand() { Connection = connection, SqlText = sqlText ,Parameters = paralist.ToArray()};
        }

        ///<summary>
        /// 新建 MKTabRuleBackupDetail 的 Update Command
        ///</summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKTabRuleBackupDetail model, List<SqlWhere> wheres)
        {
            // Builds "UPDATE tabRuleBackupDetail SET" from only the fields whose Is… flag is true,
            // so a partial model updates only those columns.
            MySqlString sqlText = new MySqlString(2048);

            // Despite its name, isFirst ends up true when at least one column was added to the SET
            // list.
            bool isFirst = false;
            List<SQLiteParameter> paralist= new List<SQLiteParameter>();

            sqlText.Append("UPDATE tabRuleBackupDetail SET ");

			if (model.IsBackupuuid)
            {
                isFirst = true;
                sqlText.Append("`" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Backupuuid) + "`=@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Backupuuid) + ", ");
                paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Backupuuid), Value = model.Backupuuid });
            }
			if (model.IsKeywordID)
            {
                isFirst = true;
                sqlText.Append("`" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.KeywordID) + "`=@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.KeywordID) + ", ");
                paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.KeywordID), Value = model.KeywordID });
            }
			if (model.IsKeyword)
            {
                isFirst = true;
                sqlText.Append("`" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Keyword) + "`=@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Keyword) + ", ");
                paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Keyword), Value = model.Keyword });
            }
			if (model.IsTabs)
            {
                isFirst = true;
                sqlText.Append("`" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Tabs) + "`=@" + MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Tabs) + ", ");
                paralist.Add(new SQLiteParameter() { ParameterName = MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Tabs), Value = model.Tabs });
            }

            // Removes the trailing ", " left by the last flagged column. For example, with only
            // Keyword flagged the text becomes "SET `Keyword`=@Keyword".
            sqlText.RemoveLast(", ");
            sqlText.Append(" ");
            
            // With no flagged fields the SET list is empty and the UPDATE would be invalid SQL. A
            // harmless "SELECT 0 " with no parameters is returned in its place, so nothing is
            // updated.
            if (!isFirst)
                return new ICommand() { Connection = connection, SqlText = "SELECT 0 " };

			// Both branches make the same call. WHERE parameters are appended after the SET
			// parameters in paralist.
			if(wheres == null)
				MySQLTools.GetWhere(wheres, ref sqlText, ref paralist);
			else
				MySQLTools.GetWhere(wheres, ref sqlText, ref paralist);

			return new ICommand() { Connection = connection, SqlText = sqlText.ToString() ,Parameters = paralist.ToArray()};
        }

        ///<summary>
        /// 新建 MKTabRuleBackupDetail 的 Delete Command
        ///</summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The statement is "DELETE FROM tabRuleBackupDetail " followed by whatever GetWhere
            // produces from wheres. The rows removed depend entirely on those conditions.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paralist = new List<SQLiteParameter>();

            sqlText.Append("DELETE FROM tabRuleBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paralist);

            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paralist.ToArray() };
        }

        ///<summary>
        /// 新建 MKTabRuleBackupDetail 的 Select Command
        ///</summary>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paralist = new List<SQLiteParameter>();


            // column is placed into the SQL verbatim, neither quoted nor parameterized, so it can
            // be "*", a list of names or an expression such as count(*).
            sqlText.Append("SELECT " + column + " FROM tabRuleBackupDetail ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref paralist);
            // The clauses are appended in group, sort, limit order. Each helper supplies its own
            // spacing, and a null argument presumably adds nothing.
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = sqlText.ToString() , Parameters = paralist.ToArray() };
        }

        ///<summary>
        /// 新建 MKTabRuleBackupDetail 的 Select Command
        ///</summary>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKTabRuleBackupDetail[] columns)
        {
            // Same as the string overload, except the column list comes from enum values mapped
            // through GetColumnString and is backquoted. No columns means "*".
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paralist = new List<SQLiteParameter>();
            
            sqlText.Append("SELECT ");
            if (columns == null || columns.Length == 0)
                sqlText.Append("* ");
            else
            {
                foreach (EKTabRuleBackupDetail e in columns)
                    sqlText.Append("`" + MKTabRuleBackupDetailBase.GetColumnString(e) + "`, ");
                sqlText.RemoveLast(", ");
            }
            sqlText.Append(" FROM tabRuleBackupDetail ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref paralist);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = sqlText.ToString() , Parameters = paralist.ToArray() };
        }

        ///<summary>
        /// 查询 MKTabRuleBackupDetail 列表
        ///</summary>
        public List<MKTabRuleBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKTabRuleBackupDetail[] columns)
        {
            // The query text is built as in GetSelectCommand, but it is executed here and each row
            // is mapped into a model.
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paralist = new List<SQLiteParameter>();

            sqlText.Append("SELECT ");
            // getColumnsStr quotes enum ToString() names, unlike GetSelectCommand, which uses
            // GetColumnString.
            getColumnsStr(columns, sqlText);
            sqlText.Append(" FROM tabRuleBackupDetail ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref paralist);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            // DicBools records which columns the result set holds. Each enum value starts true
            // only when every column was selected ("*"), then each requested column is set true.
            // Requesting {Keyword} leaves only Keyword true, so the reader is never asked for a
            // column that is not in the result.
            Dictionary<EKTabRuleBackupDetail, bool> DicBools=new Dictionary<EKTabRuleBackupDetail,bool>();
            foreach (EKTabRuleBackupDetail e in System.Enum.GetValues(typeof(EKTabRuleBackupDetail)))
                DicBools[e] = (columns == null || columns.Length == 0);
            if (columns != null)
            {
                foreach (EKTabRuleBackupDetail e in columns)
                    DicBools[e] = true;
            }

            List<MKTabRuleBackupDetail> list = new List<MKTabRuleBackupDetail>();

            // The delegate runs over the open reader and fills list. list is returned after
            // GetDataReader comes back.
            base.GetDataReader(connection, new ICommand() { Connection=connection, SqlText = sqlText.ToString(), Parameters = paralist.ToArray() }, 
                delegate(DbDataReader reader)
                {
                    // Every row becomes a new model. Columns that were not selected or that hold
                    // NULL leave the model's field unset, because its Set… method is never called.
                    while (reader.Read())
                    {
                        MKTabRuleBackupDetail model = new MKTabRuleBackupDetail();
                        object ovalue;
                        if(DicBools[ EKTabRuleBackupDetail.Backupuuid])
                        {
                            // Columns are read by the name from GetColumnString, so that name must
                            // match the name the SELECT produced.
                            ovalue=reader[ MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Backupuuid)];
                            if(ovalue!=System.DBNull.Value)
                                model.SetBackupuuid((string)ovalue);
                        }
                        if(DicBools[ EKTabRuleBackupDetail.KeywordID])
                        {
                            ovalue=reader[ MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.KeywordID)];
                            // (long) unboxes, which requires the stored value to be a boxed Int64
                            // exactly. Any other numeric type throws InvalidCastException. The
                            // same holds for Tabs below.
                            if(ovalue!=System.DBNull.Value)
                                model.SetKeywordID((long)ovalue);
                        }
                        if(DicBools[ EKTabRuleBackupDetail.Keyword])
                        {
                            ovalue=reader[ MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Keyword)];
                            if(ovalue!=System.DBNull.Value)
                                model.SetKeyword((string)ovalue);
                        }
                        if(DicBools[ EKTabRuleBackupDetail.Tabs])
                        {
                            ovalue=reader[ MKTabRuleBackupDetailBase.GetColumnString(EKTabRuleBackupDetail.Tabs)];
                            if(ovalue!=System.DBNull.Value)
                                model.SetTabs((long)ovalue);
                        }
                        list.Add(model);
                    }
                });

            return list;
        }

        /// <summary>
        /// Runs a single-value query. sarchvalue is inserted verbatim as the select expression, for
        /// example count(*), under the same WHERE, group, sort and limit handling as the other
        /// selects.
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paralist = new List<SQLiteParameter>();
            sqlText.Append("SELECT " );
            sqlText.Append(sarchvalue);
            sqlText.Append(" FROM tabRuleBackupDetail ");

            MySQLTools.GetWhere(wheres, ref sqlText, ref paralist);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));

            // The object returned by the base class's ExecuteScalar is passed straight back to the
            // caller without conversion.
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString() , Parameters = paralist.ToArray() });
        }

	  }
}
