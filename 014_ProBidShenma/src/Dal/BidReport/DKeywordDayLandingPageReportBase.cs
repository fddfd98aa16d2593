/*
 * Builds and runs SQL for the `KeywordDayLandingPageReport` table in a SQLite database, with one
 * row per account, plan, group, keyword, idea, search word, device and report date plus a set of
 * counters. Each method puts together an ICommand, which pairs the caller's connection with SQL
 * text and an array of SQLiteParameter. Column names come from
 * MKeywordDayLandingPageReportBase.GetColumnString, while WHERE, GROUP, ORDER and LIMIT fragments
 * come from MySQLTools helpers. The insert, update, delete and select builders only return the
 * command for the caller to run. GetList and ExecuteScalar run their command through methods
 * inherited from DBSqliteManager.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using Pro.Bidding.Enum;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidReport;
using Pro.BidShenma.Model.BidReport.ColumnName;
namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// Declares no fields of its own. Every method starts a fresh string builder and parameter
    /// list, so no call depends on an earlier one and each can be called alone.
    /// </summary>
    public class DKeywordDayLandingPageReportBase : DBSqliteManager
    {
		#region 辅助
        /// <summary>
        /// 属性转换为字符串格式
        /// </summary>
        /// <param name="columns"></param>
		/// <param name="sb">输出column字符串</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void getColumnsStr(EKeywordDayLandingPageReport[] columns,MySqlString sb)
		{
			//判断是否为空
			if (columns == null || columns.Length == 0) sb.Append(string.Concat(@"*"));
            else
            {
                // This branch runs only when the array has at least one element; a null or empty
                // array writes a single `*`, so every column is selected. Each column is written
                // inside backticks and followed by a comma.
                foreach (var column in columns)
			    {
				    // Uses the enum member's own name through ToString(), not GetColumnString as
				    // the other methods do. For columns = { PlanId, Device } the builder receives
				    // "`PlanId`,`Device`," before the trailing comma is removed.
				    sb.Append(string.Concat(@"`",column.ToString(),@"`",@","));
			    }
			    // Drops the comma after the last column, so { PlanId, Device } ends as
			    // "`PlanId`,`Device`". This is reached only when at least one column was appended,
			    // so there is always a comma to remove.
			    sb.RemoveLast(@",");//去除结尾1个字符
            }
		}
        #endregion

        #region 根据对应的数据列表中创建插入数据库的命令对象 - ICommand GetInsertCommand(DbConnection connection, M model)
        /// <summary>
        /// 根据对应的数据列表中创建插入数据库的命令对象
        /// </summary>
        /// <param name="connection">数据库的连接对</param>
        /// <param name="model">要插入数据库的数据</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayLandingPageReport model)
        {
            // Gets its real value in the next statement; the empty string is only a starting
            // value.
            string strCommand = string.Empty;
            // Gets one parameter per column below, 27 in all, in the same order as the column list
            // in the SQL text.
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();

            // Names all 27 columns explicitly, from AccountId through TConv3, and writes a
            // matching placeholder for each. A column whose GetColumnString result is X gets the
            // placeholder @X, and the parameter added for it below is named X. The column list,
            // the placeholder list and the parameters must stay in step. Adding a column to one
            // without the others makes the statement fail to bind or puts a value in the wrong
            // column.
            strCommand = @"INSERT INTO `KeywordDayLandingPageReport` " +
											"(`" + MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.KeywordId) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.IdeaId) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Searchword) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Device) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ReportDate) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2) + "`,`" +
											MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3) + "`)" +
											" VALUES (@" + MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.KeywordId) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.IdeaId) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Searchword) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Device) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ReportDate) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2) + "," +
											"@"+ MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3) + ");";
            // Every model value is sent as a bound parameter, not written into the SQL text. This
            // includes Searchword, so quotes or commas in a search word need no escaping here.
            listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId), Value=model.AccountId });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId), Value=model.PlanId });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId), Value=model.GroupId });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.KeywordId), Value=model.KeywordId });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.IdeaId), Value=model.IdeaId });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Searchword), Value=model.Searchword });
			// Device is written as its integer value. GetList reads it back and converts it to the
			// EDeviceType enum, so the stored form is the number, not the enum name.
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Device), Value=(int)model.Device });
			// ReportDate is passed as the model's value as it is. How it is stored in SQLite is
			// left to the provider's conversion of that type.
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ReportDate), Value=model.ReportDate });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx), Value=model.ClickWx });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx), Value=model.ClickBtnWx });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx), Value=model.CopyWx });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx), Value=model.OpenWx });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx), Value=model.ScanWx });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit), Value=model.Submit });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone), Value=model.Phone });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download), Value=model.Download });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register), Value=model.Register });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login), Value=model.Login });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue), Value=model.Dialogue });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart), Value=model.Cart });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order), Value=model.Order });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment), Value=model.Payment });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup), Value=model.Signup });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity), Value=model.Activity });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1), Value=model.TConv1 });
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2), Value=model.TConv2 });
			// TConv3 is the last of the 27 parameters and matches the last placeholder in the
			// VALUES list.
			listParam.Add(new SQLiteParameter{ ParameterName=MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3), Value=model.TConv3 });
            // Only returns the command, with the caller's connection attached; nothing is run
            // here.
            return new ICommand
            {
                Connection = connection,
                SqlText = strCommand,
                Parameters = listParam.ToArray()
            };
        }
        #endregion

        #region 根据对应的模型列表中创建插入数据库的命令对象 - ICommand GetInsertBySplicingCommand(DbConnection connection, List<M> models, EInsertPattern pattern = EInsertPattern.Default)
        /// <summary>
        /// 根据对应的模型列表中创建插入数据库的命令对象
        /// </summary>
        /// <param name="connection">数据库的连接对象</param>
        /// <param name="models">要插入数据库的模型列表</param>
        /// <param name="pattern">插入模式,默认为Default</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKeywordDayLandingPageReport> models, EInsertPattern pattern = EInsertPattern.Default)
        {
            // Stays empty for this method, because every value is written into the SQL text. The
            // returned command therefore has a zero-length parameter array.
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();//参数
            // One builder holds the whole multi-row statement: a single header followed by one
            // parenthesised tuple per model.
            StringBuilder sb = new StringBuilder();
			// Placeholder {0} takes the insert keyword chosen by MySQLTools.GetInsertPatternStr
			// for the given pattern. Placeholders {1} to {27} take the 27 backticked column names,
			// in the same order as the single-row insert. The header ends with "VALUES " and a
			// trailing space, and the row tuples are appended straight after it.
			sb.Append(string.Format(@"{0} INTO `KeywordDayLandingPageReport` ({1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12},{13},{14},{15},{16},{17},{18},{19},{20},{21},{22},{23},{24},{25},{26},{27}) VALUES ", MySQLTools.GetInsertPatternStr(pattern), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.KeywordId)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.IdeaId)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Searchword)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Device)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ReportDate)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2)+@"`"), (@"`"+MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3)+@"`")));
            // models must not be null, since foreach on a null list throws. Each model adds
            // exactly one tuple with 27 values, in the column order of the header.
            foreach (MKeywordDayLandingPageReport model in models)
            {
				// Opens the tuple for this row. Each value goes through MySQLTools.GetSplicingStr,
				// which turns it into text to place inside the SQL, since this statement has no
				// parameters to bind.
				sb.Append(@"(" + MySQLTools.GetSplicingStr(model.AccountId) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.PlanId) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.GroupId) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.KeywordId) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.IdeaId) + @",");
				// Searchword is the only string column. Its text reaches the SQL only in the form
				// GetSplicingStr returns.
				sb.Append(MySQLTools.GetSplicingStr(model.Searchword) + @",");
				// Device is converted to int before splicing, the same stored form used by the
				// parameterised insert.
				sb.Append(MySQLTools.GetSplicingStr((int)model.Device) + @",");
				// ReportDate is spliced in whatever text form GetSplicingStr gives a DateTime.
				// Other methods in this class compare this column against a bound parameter, so
				// the two forms should agree.
				sb.Append(MySQLTools.GetSplicingStr(model.ReportDate) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.ClickWx) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.ClickBtnWx) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.CopyWx) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.OpenWx) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.ScanWx) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Submit) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Phone) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Download) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Register) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Login) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Dialogue) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Cart) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Order) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Payment) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Signup) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.Activity) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.TConv1) + @",");
				sb.Append(MySQLTools.GetSplicingStr(model.TConv2) + @",");
				// Closes the tuple with "),", so every row, including the last, ends in a comma.
				// With two models the text ends "...(row1),(row2),".
				sb.Append(MySQLTools.GetSplicingStr(model.TConv3) + @"),");
            }
			// Removes that single trailing comma, so two models end as "...(row1),(row2)". It
			// removes exactly one character, whatever that character is.
			sb.Remove(sb.Length - 1, 1);//去除结尾1个字符
            // Parameters is built from the empty list, so any executor receives the complete
            // statement in SqlText alone.
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = listParam.ToArray()
            };
		}
        #endregion

        #region 获取更新的命令 - ICommand GetUpdateCommand(DbConnection connection, M model, List<SqlWhere> wheres)
        /// <summary>
        /// 获取更新的命令
        /// </summary>
        /// <param name="connection">数据库的连接对象</param>
        /// <param name="model">要更新的模型</param>
        /// <param name="wheres">更新条件</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKeywordDayLandingPageReport model, List<SqlWhere> wheres = null)
        {
            // Holds the UPDATE statement while SET assignments and then the WHERE clause are
            // appended to it.
            MySqlString sb = new MySqlString(1024*2);
			// Becomes true as soon as any column is added to the SET list. It decides below
			// whether an UPDATE statement is returned at all.
			bool isKey = false;
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();//参数
            // The SET assignments are appended directly after this prefix. Each one has the form
            // `column` = @column and ends with a comma.
            sb.Append("UPDATE `KeywordDayLandingPageReport` SET ");
			// Each Is… flag on the model chooses whether that column is written, so only columns
			// the model marks are changed. A column is changed only when its flag is true,
			// whatever its value is.
			if(model.IsAccountId){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId), Value = model.AccountId });
			}
			// Each block adds one assignment and one parameter whose name is the same
			// GetColumnString result used after the @. The two must match for the value to bind.
			if(model.IsPlanId){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId), Value = model.PlanId });
			}
			// GroupId is the last identifier column that can be updated. KeywordId, IdeaId,
			// Searchword, Device and ReportDate have no SET block and are used as the default
			// WHERE key below.
			if(model.IsGroupId){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId), Value = model.GroupId });
			}
			// The counter columns from ClickWx through TConv3 follow the same pattern. Each adds
			// its assignment and parameter only when its flag is set.
			if(model.IsClickWx){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx), Value = model.ClickWx });
			}
			if(model.IsClickBtnWx){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx), Value = model.ClickBtnWx });
			}
			if(model.IsCopyWx){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx), Value = model.CopyWx });
			}
			if(model.IsOpenWx){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx), Value = model.OpenWx });
			}
			if(model.IsScanWx){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx), Value = model.ScanWx });
			}
			if(model.IsSubmit){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit), Value = model.Submit });
			}
			if(model.IsPhone){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone), Value = model.Phone });
			}
			if(model.IsDownload){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download), Value = model.Download });
			}
			if(model.IsRegister){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register), Value = model.Register });
			}
			if(model.IsLogin){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login), Value = model.Login });
			}
			if(model.IsDialogue){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue), Value = model.Dialogue });
			}
			// Example for a model with only IsClickWx and IsSubmit true: two assignments and two
			// parameters are added, and every other column keeps its stored value.
			if(model.IsCart){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart), Value = model.Cart });
			}
			if(model.IsOrder){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order), Value = model.Order });
			}
			if(model.IsPayment){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment), Value = model.Payment });
			}
			if(model.IsSignup){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup), Value = model.Signup });
			}
			if(model.IsActivity){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity), Value = model.Activity });
			}
			if(model.IsTConv1){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1), Value = model.TConv1 });
			}
			if(model.IsTConv2){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2), Value = model.TConv2 });
			}
			// TConv3 is the last column that can be set; after it the SET list is complete.
			if(model.IsTConv3){
				isKey = true;
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3),@","));
                listParam.Add(new SQLiteParameter { ParameterName = MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3), Value = model.TConv3 });
			}
            // Removes the comma left by the last assignment that was appended. When no flag was
            // set, nothing follows the "SET " prefix, and the isKey check below returns before
            // that text is used.
            sb.RemoveLast(@",");//去除结尾1个字符
            // Adds a space so the WHERE text that follows is not joined onto the last assignment.
            sb.Append(" ");
			// When no Is… flag was set, returns a command whose SqlText is a fixed message and
			// whose Parameters is left unset, instead of an UPDATE statement. Callers get back
			// text that is not a runnable statement in this case.
			if(!isKey)return new ICommand{ Connection = connection, SqlText = "Update 语句中没有任何列" };
            // A null wheres selects the default key made of five columns. Any non-null list,
            // including an empty one, is handed to MySQLTools.GetWhere instead, and the default
            // key is not used.
            if (wheres==null)
            {
                // Default key: the row is matched on KeywordId, IdeaId, Searchword, Device and
                // ReportDate joined with AND. The SET list cannot change any of these five
                // columns, so the match does not depend on values being written.
                sb.Append(" WHERE ");//添加where
				// The SQL placeholder here uses the GetColumnString name, while the parameter
				// added next is named with the enum member's ToString().
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.KeywordId),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.KeywordId)));
                // Binds the model's KeywordId for the match. In the example with two flags set,
                // this is the third of seven parameters.
                listParam.Add(new SQLiteParameter { ParameterName = EKeywordDayLandingPageReport.KeywordId.ToString(), Value = model.KeywordId });
                sb.Append(" AND ");//添加and
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.IdeaId),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.IdeaId)));
                listParam.Add(new SQLiteParameter { ParameterName = EKeywordDayLandingPageReport.IdeaId.ToString(), Value = model.IdeaId });
                sb.Append(" AND ");//添加and
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Searchword),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Searchword)));
                listParam.Add(new SQLiteParameter { ParameterName = EKeywordDayLandingPageReport.Searchword.ToString(), Value = model.Searchword });
                sb.Append(" AND ");//添加and
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Device),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Device)));
                // Device is compared as an integer, the same stored form the inserts write.
                listParam.Add(new SQLiteParameter { ParameterName = EKeywordDayLandingPageReport.Device.ToString(), Value = (int)model.Device });
                sb.Append(" AND ");//添加and
				sb.Append(string.Concat(@"`",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ReportDate),@"` = @",MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ReportDate)));
                // ReportDate is the fifth and last key parameter. After it the statement has SET
                // parameters followed by these five WHERE parameters.
                listParam.Add(new SQLiteParameter { ParameterName = EKeywordDayLandingPageReport.ReportDate.ToString(), Value = model.ReportDate });
            }
            else
            {
                // Lets MySQLTools.GetWhere append the caller's conditions and parameters to the
                // same builder and list, through the ref arguments. The model's key fields are
                // then not used for matching.
                MySQLTools.GetWhere(wheres, ref sb, ref listParam);
            }
            // Returns the statement without running it; the caller executes it on the attached
            // connection.
            return new ICommand
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = listParam.ToArray()
            };
        }
        #endregion

        #region 获取删除的命令 - ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        /// <summary>
        /// 获取删除的命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Holds the DELETE statement; the only other text added comes from the where helper.
            MySqlString strCommand = new MySqlString();
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();//参数
            // The table name is fixed. Only the conditions appended next decide which rows are
            // removed.
            strCommand.Append("DELETE FROM `KeywordDayLandingPageReport`");
            // The statement is exactly the DELETE prefix plus whatever GetWhere appends for
            // wheres. How a null or empty list is handled is up to that helper.
            MySQLTools.GetWhere(wheres, ref strCommand, ref listParam);
            return new ICommand
            {
                Connection = connection,
                SqlText = strCommand.ToString(),
                Parameters = listParam.ToArray()
            };
        }
        #endregion

        #region 获取查询数据的命令 - ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, EKeywordDayLandingPageReport[] columns, string column)
        /// <summary>
        /// 获取查询数据的命令
        /// </summary>
        /// <param name="connection">数据库的连接对象</param>
        /// <param name="wheres">查询的条件</param>
        /// <param name="sorts">排序方式</param>
        /// <param name="group">分组</param>
        /// <param name="limit">查询返回范围</param>
        /// <param name="column">查询的属性值</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // Builds a SELECT whose column list is the caller's raw string, written into the SQL
            // unchanged.
            MySqlString strCommand = new MySqlString();
            // Gets parameters only from the where helper; group, sort and limit add text but no
            // parameters.
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();//参数
            // Clauses are appended in a fixed order: WHERE, then group, then sort, then limit.
            strCommand.Append("SELECT "+ column + " FROM `KeywordDayLandingPageReport`");
            // WHERE conditions are appended first, so their parameters are the only ones in the
            // returned command.
            MySQLTools.GetWhere(wheres, ref strCommand, ref listParam);
			// Each MySQLTools fragment is appended straight after the previous text, so each must
			// supply its own leading space or keyword.
			strCommand.Append(MySQLTools.GroupToString(group));
            strCommand.Append(MySQLTools.SortToString(sorts));
            strCommand.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = strCommand.ToString(),
                Parameters = listParam.ToArray()
            };
        }
        /// <summary>
        /// Overload of the SELECT builder that takes columns as enum values. A null or empty params
        /// array selects `*`; otherwise each column is written backticked under its GetColumnString
        /// name. Clauses are appended in the same order as the string overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayLandingPageReport[] columns)
        {
            // Local builder; this overload does not call getColumnsStr and writes the column names
            // itself.
            MySqlString strCommand = new MySqlString();
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();//参数
            // The column list is appended right after this, followed by the FROM clause.
            strCommand.Append("SELECT ");
            // With no columns given, the text is "SELECT  * " with spaces on both sides, so the
            // FROM that follows stays separated.
            if (columns == null || columns.Length == 0)
                strCommand.Append(@" * ");
            else
            {
                // Appends each column as `name`, using GetColumnString, unlike getColumnsStr,
                // which uses the enum member name.
                foreach (var x in columns)
                {
                    // Example: columns { AccountId, Cart } give two backticked names, each
                    // followed by a comma, before the last comma is removed.
                    strCommand.Append(string.Concat(@"`", MKeywordDayLandingPageReportBase.GetColumnString(x), @"`", @","));
                }

                //去除掉最后一个逗号
                strCommand.RemoveLast(@",");
            }
            // Starts with a space, because the named-column branch leaves no trailing space after
            // the last name.
            strCommand.Append(" FROM `KeywordDayLandingPageReport`");
            // Conditions, then group, sort and limit are appended in the same order as in the
            // string overload.
            MySQLTools.GetWhere(wheres, ref strCommand, ref listParam);
            strCommand.Append(MySQLTools.GroupToString(group));
            strCommand.Append(MySQLTools.SortToString(sorts));
            strCommand.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = strCommand.ToString(),
                Parameters = listParam.ToArray()
            };
        }
        #endregion

        #region 获取列表 - List<MKeywordDayLandingPageReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayLandingPageReport[] columns)
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="connection">数据库的连接对象</param>
        /// <param name="wheres">查询的条件</param>
        /// <param name="sorts">排序方式</param>
        /// <param name="group">分组</param>
        /// <param name="limit">查询返回范围</param>
        /// <param name="columns">查询的属性值</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<MKeywordDayLandingPageReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayLandingPageReport[] columns)
        {
            // Builds the SELECT text, then runs it and turns each row into a model carrying only
            // the requested columns.
            MySqlString strCommand = new MySqlString();
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();//参数
            strCommand.Append("SELECT ");
            // Writes `*` for a null or empty columns array, otherwise the backticked enum member
            // names separated by commas.
            getColumnsStr(columns, strCommand);
            strCommand.Append(" FROM `KeywordDayLandingPageReport`");
            // Adds the caller's conditions and collects their parameters for the command below.
            MySQLTools.GetWhere(wheres, ref strCommand, ref listParam);
            strCommand.Append(MySQLTools.GroupToString(group));
            strCommand.Append(MySQLTools.SortToString(sorts));
            strCommand.Append(MySQLTools.LimitToString(limit));
            // Maps every enum column to whether it is read from each row. The reading loop looks
            // up every column, so every enum value needs an entry.
            var dicBools = new Dictionary<EKeywordDayLandingPageReport, bool>();
            // Fills an entry for every value of the enum, so the lookups in the reader loop cannot
            // miss a key.
            foreach (EKeywordDayLandingPageReport important in Enum.GetValues(typeof(EKeywordDayLandingPageReport)))
            {
                // True for all columns when no columns were requested, because `*` then returns
                // every column. False for all when specific columns were given, until the loop
                // below sets the requested ones.
                dicBools[important] = columns == null || columns.Length == 0;
            }

			// Guards the loop, since foreach over a null array throws. An empty array passes and
			// adds nothing, leaving all entries true from above.
			if (columns!=null)
			{
				// Example: columns { AccountId, Cart } leaves those two entries true and the other
				// 25 false. Only those two columns are then read from the reader, which matches
				// the two columns in the SELECT text.
				foreach (var x in columns)
				{
					// A column listed twice just sets its entry to true again, so duplicates have
					// no further effect on the reading.
					dicBools[x] = true;
				}
			}
            // Collects the results; when the query returns no rows, an empty list is returned.
            var list = new List<MKeywordDayLandingPageReport>();
            // Hands the command to the inherited GetDataReader with a callback that receives the
            // reader. Rows are read inside that callback, and list is filled before this method
            // returns.
            GetDataReader(connection, new ICommand
            {
                Connection = connection,
                SqlText = strCommand.ToString(),
                Parameters = listParam.ToArray()
            }, reader =>
            {
                // Each Read() advances one row and builds one model; the loop ends when no rows
                // are left.
                while (reader.Read())
                {
                    // A new model for each row, so no value is carried over from one row to the
                    // next.
                    var model = new MKeywordDayLandingPageReport();
                    // Reused for each column read in this row. It is overwritten before each
                    // DBNull check.
                    object obj = null;
					// Reads a column only when its entry is true. Reading a column the SELECT did
					// not return would fail when it is looked up by name.
					if (dicBools[EKeywordDayLandingPageReport.AccountId])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.AccountId)];
                        // A DBNull value skips the setter, so the model keeps its default for that
                        // field. The (long) unboxing cast needs the reader to return a boxed long;
                        // a boxed value of another type throws InvalidCastException.
                        if (obj != DBNull.Value) model.SetAccountId((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.PlanId])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.PlanId)];
                        if (obj != DBNull.Value) model.SetPlanId((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.GroupId])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.GroupId)];
                        if (obj != DBNull.Value) model.SetGroupId((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.KeywordId])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.KeywordId)];
                        if (obj != DBNull.Value) model.SetKeywordId((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.IdeaId])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.IdeaId)];
                        if (obj != DBNull.Value) model.SetIdeaId((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Searchword])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Searchword)];
                        // Searchword is the only column read as a string.
                        if (obj != DBNull.Value) model.SetSearchword((string)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Device])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Device)];
                        // Unboxes the stored value directly to EDeviceType. This pairs with the
                        // inserts and updates, which write Device as its int value.
                        if (obj != DBNull.Value) model.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.ReportDate])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ReportDate)];
                        // ReportDate is read back as a DateTime; the value must already come from
                        // the reader as a DateTime for this cast to succeed.
                        if (obj != DBNull.Value) model.SetReportDate((DateTime)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.ClickWx])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickWx)];
                        // The counter columns from ClickWx through TConv3 are read in the same way
                        // as the identifiers: the column is skipped when its entry is false, and
                        // the setter is skipped on DBNull.
                        if (obj != DBNull.Value) model.SetClickWx((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.ClickBtnWx])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx)];
                        if (obj != DBNull.Value) model.SetClickBtnWx((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.CopyWx])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.CopyWx)];
                        if (obj != DBNull.Value) model.SetCopyWx((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.OpenWx])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.OpenWx)];
                        if (obj != DBNull.Value) model.SetOpenWx((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.ScanWx])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.ScanWx)];
                        if (obj != DBNull.Value) model.SetScanWx((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Submit])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Submit)];
                        if (obj != DBNull.Value) model.SetSubmit((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Phone])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Phone)];
                        if (obj != DBNull.Value) model.SetPhone((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Download])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Download)];
                        if (obj != DBNull.Value) model.SetDownload((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Register])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Register)];
                        if (obj != DBNull.Value) model.SetRegister((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Login])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Login)];
                        if (obj != DBNull.Value) model.SetLogin((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Dialogue])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Dialogue)];
                        if (obj != DBNull.Value) model.SetDialogue((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Cart])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Cart)];
                        if (obj != DBNull.Value) model.SetCart((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Order])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Order)];
                        if (obj != DBNull.Value) model.SetOrder((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Payment])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Payment)];
                        if (obj != DBNull.Value) model.SetPayment((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Signup])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Signup)];
                        if (obj != DBNull.Value) model.SetSignup((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.Activity])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.Activity)];
                        if (obj != DBNull.Value) model.SetActivity((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.TConv1])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv1)];
                        if (obj != DBNull.Value) model.SetTConv1((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.TConv2])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv2)];
                        if (obj != DBNull.Value) model.SetTConv2((long)obj);
                    }					if (dicBools[EKeywordDayLandingPageReport.TConv3])
                    {
                        obj = reader[MKeywordDayLandingPageReportBase.GetColumnString(EKeywordDayLandingPageReport.TConv3)];
                        if (obj != DBNull.Value) model.SetTConv3((long)obj);
                    }
                    // Adds the model once all its columns have been handled. Fields that were not
                    // requested keep their constructed defaults.
                    list.Add(model);
                }
            });
            // Returns the models in the order the reader produced them, which follows the
            // SortToString fragment when sorts are given.
            return list;
        }

        #endregion

        #region 获取数据的总量 - object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        /// <summary>
        /// 获取数据的总量
        /// </summary>
        /// <param name="connection">数据库的连接对象</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">限定条件</param>
        /// <param name="sarchvalue">查找的数据列</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // Builds a SELECT whose expression list is the caller's raw text, such as an
            // aggregate, and returns the single value the inherited ExecuteScalar gives back.
            MySqlString strCommand = new MySqlString();
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();//参数
            // sarchvalue is written into the SQL as it is. For example, "COUNT(*)" produces
            // "SELECT COUNT(*) FROM `KeywordDayLandingPageReport`" before the clauses are added.
            strCommand.Append("SELECT "+ sarchvalue + " FROM `KeywordDayLandingPageReport`");
            // Conditions add parameters; group, sort and limit add text only, in that order.
            MySQLTools.GetWhere(wheres, ref strCommand, ref listParam);
            strCommand.Append(MySQLTools.GroupToString(group));
            strCommand.Append(MySQLTools.SortToString(sorts));
            strCommand.Append(MySQLTools.LimitToString(limit));
            // Calls the base class's ExecuteScalar explicitly, since this method has the same name
            // and would otherwise be chosen for its own call.
            return base.ExecuteScalar(connection, new ICommand
            {
                Connection = connection,
                SqlText = strCommand.ToString(),
                Parameters = listParam.ToArray()
            });
        }
        #endregion
    }
}
