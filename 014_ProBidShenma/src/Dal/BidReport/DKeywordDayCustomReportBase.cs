/*
 * Builds SQLite statements for the KeywordDayCustomReport table and runs some of them. Each row
 * holds a keyword, report date and device type together with conversation, customer, message,
 * reserved and last-update values. The Get...Command methods put SQL text and an SQLiteParameter
 * array into an ICommand with the caller's connection, and leave running it to the caller. GetList
 * and ExecuteScalar run their query themselves through the DBSqliteManager base. Most column names
 * come from MKeywordDayCustomReportBase.GetColumnString, while filter, grouping, sorting and limit
 * text and filter parameters come from MySQLTools helpers.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;

using Pro.BidSqlite;
using Pro.BidShenma.Model.BidReport;
using ColumnName = Pro.BidShenma.Model.BidReport.ColumnName;

namespace Pro.BidShenma.Dal.BidReport
{
	/// <summary>
	/// 关键词自定义报告日表
	/// </summary>
	public class DKeywordDayCustomReportBase
		:DBSqliteManager
	{
		/// <summary>
		/// The constructor adds nothing beyond the DBSqliteManager base. NoInlining, which is
		/// placed on every method here, keeps the JIT from inlining the marked method into its
		/// callers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DKeywordDayCustomReportBase()
		{
		}

		/// <summary>
		/// Appends the select list used by GetList. When columns is null or empty it writes a bare
		/// star. Otherwise it writes one tab-indented name per line, each followed by a comma and
		/// CRLF, and then trims the last separator. Each name is written with k.ToString(), the
		/// enum member name, rather than with GetColumnString.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void getColumnsStr(ColumnName.EKeywordDayCustomReport[] columns,MySqlString sb)
		{
			if (columns==null || columns.Length==0)
				sb.Append(" * ");
			else
			{
				foreach(ColumnName.EKeywordDayCustomReport k in columns)
					sb.Append("							"+ k.ToString() +",\r\n");
				// Trims the comma and CRLF after the last name. For example, two columns give two
				// lines and only one comma, between them.
				sb.RemoveLast(",\r\n");
			}
		}

		/// <summary>
		/// Builds a REPLACE INTO that covers all nineteen columns, with one named parameter each.
		/// In SQLite, a row that clashes with an existing row on a unique or primary key replaces
		/// that row instead of failing. Placeholders are '@' plus the column string, and parameter
		/// names are the bare column string. Every value is read straight from the model property,
		/// whether or not the model flags it as set.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertCommand(DbConnection connection,MKeywordDayCustomReport model)
		{
			string sql = string.Empty;
			List<SQLiteParameter> pps = new List<SQLiteParameter>();

			sql = @"REPLACE INTO  [KeywordDayCustomReport] (["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.KeywordID)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.ReportDate)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.DeviceType)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6)+@"],
							["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime)+@"]
							)
					VALUES (@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.KeywordID)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.ReportDate)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.DeviceType)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6)+@",
							@"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime)+@")";
			// Parameters are added in the same order as the column list, one per placeholder. A
			// column added to the SQL above needs a matching parameter added here, or its
			// placeholder has no parameter to match.
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.KeywordID), Value= model.KeywordID }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID), Value= model.PlanID }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID), Value= model.GroupID }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID), Value= model.IdeaID }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.ReportDate), Value= model.ReportDate }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.DeviceType), Value= model.DeviceType }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation), Value= model.UsefulConversation }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation), Value= model.SumConversation }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer), Value= model.UsefulCustomer }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer), Value= model.SumCustomer }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message), Value= model.Message }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage), Value= model.SumMessage }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1), Value= model.Reserved1 }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2), Value= model.Reserved2 }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3), Value= model.Reserved3 }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4), Value= model.Reserved4 }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5), Value= model.Reserved5 }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6), Value= model.Reserved6 }); 
			pps.Add(new SQLiteParameter {ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime), Value= model.LastUpdateTime }); 
			// This only builds the command; the caller must execute it on the connection.
			return new ICommand { Connection = connection, SqlText = sql, Parameters = pps.ToArray() };
		}

		/// <summary>
		/// Builds one multi-row INSERT for the whole list. MySQLTools.GetInsertPatternStr chooses
		/// the leading verb from pattern, and MySQLTools.GetSplicingStr renders each value into the
		/// SQL text instead of binding it. pps is never filled, so the returned command carries an
		/// empty parameter array and the text alone holds the data. The column order here and the
		/// value order in each tuple must stay in step.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertBySplicingCommand(DbConnection connection,List<MKeywordDayCustomReport> models,EInsertPattern pattern = EInsertPattern.Empty)
		{
			List<SQLiteParameter> pps = new List<SQLiteParameter>();
			StringBuilder sb = new StringBuilder();

			// The pattern string is put directly in front of 'INTO', so whatever
			// GetInsertPatternStr returns starts the statement.
			sb.Append(MySQLTools.GetInsertPatternStr(pattern) + @"INTO [KeywordDayCustomReport] (");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.KeywordID)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.ReportDate)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.DeviceType)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6)+"],");
			sb.Append("									["+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime)+@"]");
			// After the column list closes, each model appends one parenthesized tuple ending in
			// '),\r\n'.
			sb.Append(@"							) VALUES " + "\r\n");

			// For example, two models give two tuple lines. The last tuple's ',\r\n' is cut below,
			// which leaves its closing parenthesis as the end of the statement.
			foreach (MKeywordDayCustomReport model in models)
			{
				sb.Append("								("+MySQLTools.GetSplicingStr(model.KeywordID)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.PlanID)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.GroupID)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.IdeaID)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.ReportDate)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.DeviceType)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.UsefulConversation)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.SumConversation)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.UsefulCustomer)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.SumCustomer)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.Message)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.SumMessage)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.Reserved1)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.Reserved2)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.Reserved3)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.Reserved4)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.Reserved5)+",");
				sb.Append(MySQLTools.GetSplicingStr(model.Reserved6)+",");
				// LastUpdateTime closes the tuple, and the trailing ',\r\n' separates it from the
				// next one.
				sb.Append(MySQLTools.GetSplicingStr(model.LastUpdateTime)+"),\r\n");
			}
			// Drops the trailing comma and CRLF from the end of the built text. With an empty model list
			// there are no value rows, so this cuts into the column-list text instead.
			sb.Remove(sb.Length - 3, 3);
			return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = pps.ToArray() };
		}

		/// <summary>
		/// Builds an UPDATE that sets only the fields whose Is... flag on the model is true, each
		/// bound to a parameter named by its column string. KeywordID, ReportDate and DeviceType
		/// have no SET branch, because they identify the row in the default WHERE. When no flag is
		/// set, the method returns a command whose text is only an SQL comment and which carries no
		/// parameters.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetUpdateCommand(DbConnection connection,MKeywordDayCustomReport model,List<SqlWhere> wheres)
		{
			MySqlString sb = new MySqlString(2048);
			// nullCheck records whether at least one SET clause was written. It decides whether a
			// real statement or the comment-only command is returned.
			bool nullCheck = false;
			List<SQLiteParameter> pps = new List<SQLiteParameter>();
			sb.Append(@"UPDATE [KeywordDayCustomReport] SET
							");
			// For example, with only IsSumMessage and IsLastUpdateTime set, the SET list gets two
			// lines and pps gets two parameters. The row is then matched by the WHERE clause built
			// below.
			if (model.IsPlanID)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID), Value= model.PlanID }); 
			}
			if (model.IsGroupID)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID), Value= model.GroupID }); 
			}
			if (model.IsIdeaID)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID), Value= model.IdeaID }); 
			}
			if (model.IsUsefulConversation)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation), Value= model.UsefulConversation }); 
			}
			if (model.IsSumConversation)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation), Value= model.SumConversation }); 
			}
			if (model.IsUsefulCustomer)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer), Value= model.UsefulCustomer }); 
			}
			if (model.IsSumCustomer)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer), Value= model.SumCustomer }); 
			}
			if (model.IsMessage)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message), Value= model.Message }); 
			}
			if (model.IsSumMessage)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage), Value= model.SumMessage }); 
			}
			if (model.IsReserved1)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1), Value= model.Reserved1 }); 
			}
			if (model.IsReserved2)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2), Value= model.Reserved2 }); 
			}
			if (model.IsReserved3)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3), Value= model.Reserved3 }); 
			}
			if (model.IsReserved4)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4), Value= model.Reserved4 }); 
			}
			if (model.IsReserved5)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5), Value= model.Reserved5 }); 
			}
			if (model.IsReserved6)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6), Value= model.Reserved6 }); 
			}
			if (model.IsLastUpdateTime)
			{
				nullCheck = true;
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime)+",\r\n");
				pps.Add(new SQLiteParameter { ParameterName = MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime), Value= model.LastUpdateTime }); 
			}
			// Strips the separator after the last SET clause. The builder text is used only when
			// nullCheck is true.
			sb.RemoveLast(",\r\n");

			// WHERE is appended before the empty check, but the early return below drops sb, so a
			// statement with no SET clause never reaches a caller.
			sb.Append(@"
						WHERE ");
			if (!nullCheck)
				return new ICommand { Connection = connection, SqlText = "--没有更新的任何数据" };

			// A supplied wheres list replaces the default key match completely.
			// MySQLTools.GetWhere adds both the filter text and its parameters.
			if (wheres != null)
			{
				MySQLTools.GetWhere(wheres, ref sb, ref pps);
			}
			else
			{
				// The default filter matches the row whose KeywordID, ReportDate and DeviceType
				// equal the model's values, read regardless of the model's flags. The placeholders
				// use the column string, while these parameter names use the enum member name
				// through ToString.
				sb.Append(@"
							");
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.KeywordID)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.KeywordID));
				pps.Add(new SQLiteParameter { ParameterName = ColumnName.EKeywordDayCustomReport.KeywordID.ToString(), Value= model.KeywordID }); 
sb.Append(@"
						   AND ");
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.ReportDate)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.ReportDate));
				pps.Add(new SQLiteParameter { ParameterName = ColumnName.EKeywordDayCustomReport.ReportDate.ToString(), Value= model.ReportDate }); 
sb.Append(@"
						   AND ");
				sb.Append("							"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.DeviceType)+" = @"+MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.DeviceType));
				pps.Add(new SQLiteParameter { ParameterName = ColumnName.EKeywordDayCustomReport.DeviceType.ToString(), Value= model.DeviceType }); 
			}
			return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = pps.ToArray() };
		}

		/// <summary>
		/// Builds a DELETE that always includes WHERE. The filter text and its parameters come
		/// entirely from MySQLTools.GetWhere, so which rows are removed depends on what that helper
		/// writes for the given list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetDeleteCommand(DbConnection connection,List<SqlWhere> wheres)
		{
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> pps = new List<SQLiteParameter>();
			sb.Append(@"DELETE FROM [KeywordDayCustomReport] WHERE ");

			MySQLTools.GetWhere(wheres, ref sb, ref pps);
			return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters=pps.ToArray() };
		}

		/// <summary>
		/// Builds a select whose column expression comes from the caller and is placed verbatim
		/// after SELECT, so it can be a list, a star or an aggregate. The filter, group, sort and
		/// limit clauses follow in the same order as in the other selects. The command is returned
		/// without being run.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,string column)
		{
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> pps = new List<SQLiteParameter>();
			sb.Append(@"SELECT " + column + @" FROM [KeywordDayCustomReport] WHERE ");
			// GetWhere appends the filter text to sb and its parameters to pps through ref, so
			// both carry them into the command.
			MySQLTools.GetWhere(wheres, ref sb, ref pps);
			// Group, sort and limit fragments are appended in this fixed order after the filters.
			// Each helper decides what it emits for null input.
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));
			return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = pps.ToArray() };
		}

		/// <summary>
		/// Works like the string overload, but builds the column list from enum values with
		/// GetColumnString, one per line. Each name gets a comma, and RemoveLast trims the one
		/// after the last name. Null or empty columns select every column with a star.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,params ColumnName.EKeywordDayCustomReport[] columns)
		{
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> pps = new List<SQLiteParameter>();
			sb.Append(@"SELECT ");
			if (columns == null || columns.Length==0)
				sb.Append(" * ");
			else
			{
				foreach(ColumnName.EKeywordDayCustomReport k in columns)
					sb.Append(@"
							"+MKeywordDayCustomReportBase.GetColumnString(k)+",");
				sb.RemoveLast(",");
			}

			sb.Append(@" FROM [KeywordDayCustomReport] WHERE ");
			MySQLTools.GetWhere(wheres, ref sb, ref pps);
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));
			return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = pps.ToArray() };
		}

		/// <summary>
		/// Runs a select and maps each returned row into an MKeywordDayCustomReport. The SQL is
		/// assembled as in GetSelectCommand, but through getColumnsStr. It is executed through the
		/// base GetDataReader with a callback that reads the rows. Only requested columns are read
		/// back, so a model from a partial select keeps its other fields as constructed, and a
		/// DBNull value also leaves that field unset.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<MKeywordDayCustomReport> GetList(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,params ColumnName.EKeywordDayCustomReport[] columns)
		{
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> pps = new List<SQLiteParameter>();
			sb.Append(@"SELECT ");
			// getColumnsStr writes the select list. The names it writes must match the names read
			// back below through GetColumnString for each selected field.
			getColumnsStr(columns,sb);

			sb.Append(@" FROM [KeywordDayCustomReport] WHERE ");
			MySQLTools.GetWhere(wheres, ref sb, ref pps);
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));
			// DicBools maps every enum member to whether it should be read from the reader. All
			// entries are true when no columns were given, because the query then uses a star.
			// Otherwise they start false and the loop below marks each requested column. For
			// example, columns {KeywordID, SumMessage} leave seventeen entries false and two true;
			// a duplicate column just sets the same entry twice.
			Dictionary<ColumnName.EKeywordDayCustomReport,bool> DicBools = new Dictionary<ColumnName.EKeywordDayCustomReport,bool>();
			foreach(ColumnName.EKeywordDayCustomReport v in Enum.GetValues(typeof (ColumnName.EKeywordDayCustomReport))) 
				DicBools[v] = columns==null || columns.Length == 0;

			// columns may be null here, so the marking loop is guarded. For an empty array, every
			// entry was already set true above.
			if(columns!=null)
			{
				foreach(ColumnName.EKeywordDayCustomReport _col in columns)
					DicBools[_col]=true;
			}

			#region 设置返回值
			List<MKeywordDayCustomReport> list = new List<MKeywordDayCustomReport>();
			// The ICommand is built inline from the finished SQL and pps, so the filter parameters
			// added by GetWhere travel with it.
			GetDataReader(connection,new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = pps.ToArray() },delegate(DbDataReader reader)
			{
				while(reader.Read())
				{
					// objValue is reused for every field. A field is read only when DicBools marks
					// it, because the reader has no column for a field the select left out.
					object objValue = null;
					MKeywordDayCustomReport model = new MKeywordDayCustomReport();
					if (DicBools[ColumnName.EKeywordDayCustomReport.KeywordID])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.KeywordID)];
						// Each unbox cast needs the reader to return exactly the stated type. A
						// different boxed type, such as Int32 where Int64 is expected, throws
						// InvalidCastException instead of converting.
						if(objValue != DBNull.Value)
							model.SetKeywordID((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.PlanID])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.PlanID)];
						if(objValue != DBNull.Value)
							model.SetPlanID((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.GroupID])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.GroupID)];
						if(objValue != DBNull.Value)
							model.SetGroupID((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.IdeaID])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.IdeaID)];
						if(objValue != DBNull.Value)
							model.SetIdeaID((System.Int64)objValue);
					}

					// ReportDate is unboxed as DateTime, as LastUpdateTime is below, so the reader
					// must return both as DateTime values.
					if (DicBools[ColumnName.EKeywordDayCustomReport.ReportDate])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.ReportDate)];
						if(objValue != DBNull.Value)
							model.SetReportDate((System.DateTime)objValue);
					}

					// DeviceType is unboxed as Int32, unlike the Int64 identifiers and counts
					// around it.
					if (DicBools[ColumnName.EKeywordDayCustomReport.DeviceType])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.DeviceType)];
						if(objValue != DBNull.Value)
							model.SetDeviceType((System.Int32)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.UsefulConversation])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulConversation)];
						if(objValue != DBNull.Value)
							model.SetUsefulConversation((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.SumConversation])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumConversation)];
						if(objValue != DBNull.Value)
							model.SetSumConversation((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.UsefulCustomer])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.UsefulCustomer)];
						if(objValue != DBNull.Value)
							model.SetUsefulCustomer((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.SumCustomer])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumCustomer)];
						if(objValue != DBNull.Value)
							model.SetSumCustomer((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.Message])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Message)];
						if(objValue != DBNull.Value)
							model.SetMessage((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.SumMessage])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.SumMessage)];
						if(objValue != DBNull.Value)
							model.SetSumMessage((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.Reserved1])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved1)];
						if(objValue != DBNull.Value)
							model.SetReserved1((System.Int64)objValue);
					}

					// Reserved2, Reserved4 and Reserved6 are unboxed as Double, while Reserved1,
					// Reserved3 and Reserved5 are Int64.
					if (DicBools[ColumnName.EKeywordDayCustomReport.Reserved2])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved2)];
						if(objValue != DBNull.Value)
							model.SetReserved2((System.Double)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.Reserved3])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved3)];
						if(objValue != DBNull.Value)
							model.SetReserved3((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.Reserved4])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved4)];
						if(objValue != DBNull.Value)
							model.SetReserved4((System.Double)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.Reserved5])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved5)];
						if(objValue != DBNull.Value)
							model.SetReserved5((System.Int64)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.Reserved6])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.Reserved6)];
						if(objValue != DBNull.Value)
							model.SetReserved6((System.Double)objValue);
					}

					if (DicBools[ColumnName.EKeywordDayCustomReport.LastUpdateTime])
					{
						objValue = reader[MKeywordDayCustomReportBase.GetColumnString(ColumnName.EKeywordDayCustomReport.LastUpdateTime)];
						if(objValue != DBNull.Value)
							model.SetLastUpdateTime((System.DateTime)objValue);
					}

					// Each row adds one model, so an empty result gives an empty list that is not
					// null.
					list.Add(model);
				}
			});
			// list is filled inside the callback passed to GetDataReader and is returned after
			// that call.
			return list;
			#endregion

		}

		/// <summary>
		/// Runs a select whose expression is the caller's sarchvalue text, inserted verbatim, and
		/// returns whatever base.ExecuteScalar gives for that command. For example, sarchvalue
		/// 'COUNT(*)' asks SQLite for the number of rows that match the filter. The WHERE, group,
		/// sort and limit fragments are built the same way as in the select commands.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
		{
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> pps = new List<SQLiteParameter>();
			sb.Append(@"SELECT ");
			sb.Append(sarchvalue);
			sb.Append(@" FROM [KeywordDayCustomReport] WHERE ");
			MySQLTools.GetWhere(wheres, ref sb, ref pps);
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));
			return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = pps.ToArray() });
		}
	}
}
