/*
 * Builds SQLite commands for the KeywordDayCustomReport table and runs the reads that turn its
 * rows into MKeywordDayCustomReport models. Each insert, update, delete and select builder writes
 * SQL text plus a matching SQLiteParameter list, then wraps both with the caller's connection in
 * an ICommand that the caller executes. Caller-supplied SqlWhere, SqlGroup, SqlSort and SqlLimit
 * objects are rendered by MySQLTools, and every select query appends them in the order where,
 * group, sort, limit. GetList and ExecuteScalar also run their query through the inherited
 * DBSqliteManager helpers. Column names mostly come from MKeywordDayCustomReport.GetColumnString;
 * getColumnsStr and the default update key parameters use the enum member names instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidReport;
using Pro.BidQH360.Model.BidReport.ColumnName;

namespace Pro.BidQH360.Dal.BidReport
{
	/// <summary>
	/// Subclass of DBSqliteManager, whose GetDataReader and ExecuteScalar run the queries built
	/// here. The command builders are virtual, so a subclass can replace the SQL for one operation
	/// and keep the rest.
	/// </summary>
	public class DKeywordDayCustomReportBase : DBSqliteManager
	{

		/// <summary>
		/// Writes the select list into sb. It uses each enum member's own name, not
		/// GetColumnString. For columns {KeywordID, PlanID} it appends "[KeywordID], [PlanID]". For
		/// null or empty input it appends "*".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void getColumnsStr(EKeywordDayCustomReport[] columns, MySqlString sb)
		{
			// With no columns requested, every column is selected. GetList relies on this when it
			// marks every field to be read.
			if (columns == null || columns.Length == 0)
				sb.Append("*");
			else
			{
				foreach (EKeywordDayCustomReport column in columns)
					sb.Append("[" + column.ToString() + "]" + ", ");
				// Each column was appended with a trailing ", ", so the separator after the final
				// column is passed to RemoveLast. Otherwise the text before " from" would end in a
				// comma.
				sb.RemoveLast(", ");
			}
		}

		/// <summary>
		/// Builds a single-row insert that writes all 19 columns, whether or not the model's flags
		/// mark them as set. Values travel as named parameters, not spliced text. No insert pattern
		/// is applied; the statement always begins with plain "insert".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayCustomReport model)
		{
			string sql = string.Empty;
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();

			// The column list and the "@name" placeholder list must keep the same order and count.
			// Adding or removing a column means editing both halves and the parameter list below.
			sql = @"insert into [KeywordDayCustomReport] ("
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.KeywordID) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.ReportDate) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.DeviceType) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6) + ", "
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime) + ") values (@" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.KeywordID) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.ReportDate) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.DeviceType) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6) + ", @" 
				+ MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime) + ")";

			// One parameter per placeholder, named by the same GetColumnString value as the "@"
			// placeholder. The order of the list does not bind values; the names do.
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.KeywordID),
							Value = model.KeywordID
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID),
							Value = model.PlanID
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID),
							Value = model.GroupID
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID),
							Value = model.IdeaID
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.ReportDate),
							Value = model.ReportDate
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.DeviceType),
							Value = model.DeviceType
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation),
							Value = model.UsefulConversation
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation),
							Value = model.SumConversation
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer),
							Value = model.UsefulCustomer
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer),
							Value = model.SumCustomer
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message),
							Value = model.Message
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage),
							Value = model.SumMessage
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1),
							Value = model.Reserved1
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2),
							Value = model.Reserved2
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3),
							Value = model.Reserved3
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4),
							Value = model.Reserved4
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5),
							Value = model.Reserved5
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6),
							Value = model.Reserved6
						});
			paramerList.Add(new SQLiteParameter
			{
                ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime),
							Value = model.LastUpdateTime
						});

			// The command is only built here, not executed. The caller runs it on the supplied
			// connection.
			ICommand icmd = new ICommand
			{
				Connection = connection,
				SqlText = sql,
				Parameters = paramerList.ToArray()
			};

			return icmd;
		}

		/// <summary>
		/// Builds one multi-row insert, with each model's values spliced into the SQL as literals
		/// by MySQLTools.GetSplicingStr instead of bound parameters. This makes one statement for
		/// many rows. The pattern argument chooses the leading verb through
		/// MySQLTools.GetInsertPatternStr and defaults to EIP_INSERT.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertBySplicingCommand(DbConnection connection,List<MKeywordDayCustomReport> models, EInsertPattern pattern = EInsertPattern.EIP_INSERT)
		{
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();
			StringBuilder sql = new StringBuilder();
			// Unlike GetInsertCommand, this column list brackets each name. It must stay in the
			// same 19-column order as the values written per model below.
			sql.Append(MySQLTools.GetInsertPatternStr(pattern)+" into [KeywordDayCustomReport] (");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.KeywordID) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.ReportDate) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.DeviceType) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6) + "], ");
			sql.Append( "[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime) + "])");
			sql.Append(" values ");
			// Each model adds one parenthesised tuple followed by a comma. For two models the text
			// becomes "... values (…),(…)," before the final trim.
			foreach (var m in models)
			{
				// The order here must match the column list above column for column. A swapped
				// line would store values in the wrong columns without any error.
				sql.Append("("+MySQLTools.GetSplicingStr(m.KeywordID) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.PlanID) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.GroupID) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.IdeaID) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.ReportDate) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.DeviceType) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.UsefulConversation) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.SumConversation) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.UsefulCustomer) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.SumCustomer) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.Message) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.SumMessage) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.Reserved1) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.Reserved2) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.Reserved3) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.Reserved4) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.Reserved5) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.Reserved6) + ", ");
				sql.Append(MySQLTools.GetSplicingStr(m.LastUpdateTime) + "),");
			}
			// Drops the comma after the last tuple, so "(…),(…)," becomes "(…),(…)".
			sql.Remove(sql.Length - 1, 1);
			// paramerList is never filled in this method, so the command carries an empty
			// parameter array, and all values are already in the SQL text.
			ICommand icmd = new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = paramerList.ToArray()
			};
			return icmd;
		}

		/// <summary>
		/// Builds an update that sets only the fields whose Is… flag is true on the model.
		/// KeywordID, ReportDate and DeviceType have no flag check here, so this method never
		/// changes them. When wheres is null those three fields form the row match instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetUpdateCommand(DbConnection connection, MKeywordDayCustomReport model, List<SqlWhere> wheres = null)
		{
			// MySqlString is given an initial size of 2048 here, while the other builders use its
			// parameterless constructor.
			MySqlString sql = new MySqlString(2048);
			bool isUpdate = false;
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();
			sql.Append(@"update [KeywordDayCustomReport] SET ");
			// Each flagged field adds "[col] = @col, " plus a parameter of the same name, and sets
			// isUpdate. For example, if only IsPlanID and IsLastUpdateTime are true, the SET
			// clause is "[PlanID] = @PlanID, [LastUpdateTime] = @LastUpdateTime".
			if(model.IsPlanID)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID),
							Value = model.PlanID
						});
			}
			if(model.IsGroupID)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID),
							Value = model.GroupID
						});
			}
			if(model.IsIdeaID)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID),
							Value = model.IdeaID
						});
			}
			if(model.IsUsefulConversation)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation),
							Value = model.UsefulConversation
						});
			}
			if(model.IsSumConversation)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation),
							Value = model.SumConversation
						});
			}
			if(model.IsUsefulCustomer)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer),
							Value = model.UsefulCustomer
						});
			}
			if(model.IsSumCustomer)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer),
							Value = model.SumCustomer
						});
			}
			if(model.IsMessage)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message),
							Value = model.Message
						});
			}
			if(model.IsSumMessage)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage),
							Value = model.SumMessage
						});
			}
			if(model.IsReserved1)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1),
							Value = model.Reserved1
						});
			}
			if(model.IsReserved2)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2),
							Value = model.Reserved2
						});
			}
			if(model.IsReserved3)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3),
							Value = model.Reserved3
						});
			}
			if(model.IsReserved4)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4),
							Value = model.Reserved4
						});
			}
			if(model.IsReserved5)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5),
							Value = model.Reserved5
						});
			}
			if(model.IsReserved6)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6),
							Value = model.Reserved6
						});
			}
			if(model.IsLastUpdateTime)
			{
			    isUpdate = true;
                sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime) + ", ");
				
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime),
							Value = model.LastUpdateTime
						});
			}
			// Removes the separator left after the last SET entry. The following space keeps the
			// WHERE keyword apart from the last assignment.
			sql.RemoveLast(", ");
			sql.Append(" ");

			// With no flagged field the update text is incomplete. The method returns a harmless
			// "SELECT 1" command with no parameters instead, so running the result changes
			// nothing.
			if (!isUpdate)
			{
				return new ICommand
				{
					Connection = connection,
					SqlText = @"SELECT 1"
				};
			}

			// With no caller conditions, the row is matched on KeywordID, ReportDate and
			// DeviceType together, taken from the model. Each condition ends in a space so that
			// "and " can follow directly.
			if (wheres == null)
			{
				sql.Append(@"Where ");
				sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.KeywordID) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.KeywordID)+ " ");
				// These three parameter names come from the enum member name via ToString(), while
				// their placeholders use GetColumnString. The placeholders and parameters pair up
				// only while those two names agree.
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = EKeywordDayCustomReport.KeywordID.ToString(),
							Value = model.KeywordID
						});
				sql.Append(@"and ");
				
				sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.ReportDate) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.ReportDate)+ " ");
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = EKeywordDayCustomReport.ReportDate.ToString(),
							Value = model.ReportDate
						});
				sql.Append(@"and ");
				
				sql.Append("[" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.DeviceType) + @"] = @" + MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.DeviceType)+ " ");
				paramerList.Add(new SQLiteParameter
				{
                    ParameterName = EKeywordDayCustomReport.DeviceType.ToString(),
							Value = model.DeviceType
						});
				
			}
			else
			{
				// Caller conditions replace the default key match entirely. In this branch the
				// model's KeywordID, ReportDate and DeviceType are not used.
				MySQLTools.GetWhere(wheres, ref sql, ref paramerList);
			}

			ICommand icmd = new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = paramerList.ToArray()
			};

			return icmd;
		}

		/// <summary>
		/// Builds a delete whose rows are limited only by what MySQLTools.GetWhere renders from
		/// wheres. The condition parameters are the only ones the command carries.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
		{
			MySqlString sql = new MySqlString();
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();
			sql.Append(@"delete from [KeywordDayCustomReport]");
			MySQLTools.GetWhere(wheres, ref sql, ref paramerList);
			ICommand icmd = new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = paramerList.ToArray()
			};

			return icmd;
		}

		/// <summary>
		/// Select variant whose column text is spliced in as given, so it can hold expressions as
		/// well as names. The result is a command only; reading rows is left to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
		{
			MySqlString sql = new MySqlString();
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();
			// The table name is unbracketed here and in the other selects, while the insert,
			// update and delete statements bracket it.
			sql.Append(@"select " + column + @" from KeywordDayCustomReport");
			MySQLTools.GetWhere(wheres, ref sql, ref paramerList);
			// Group, sort and limit text is appended in this order after the conditions.
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));
			ICommand icmd = new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = paramerList.ToArray()
			};

			return icmd;
		}

		/// <summary>
		/// Select variant that takes enum columns and maps each through GetColumnString. Null or
		/// empty columns select "*".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayCustomReport[] columns)
		{
			MySqlString sql = new MySqlString();
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();
			sql.Append(@"select ");
			if (columns == null || columns.Length == 0)
				sql.Append("*");
			else
			{
				// Same separator handling as getColumnsStr, but with GetColumnString names rather
				// than enum names.
				foreach (EKeywordDayCustomReport column in columns)
					sql.Append(@"[" + MKeywordDayCustomReport.GetColumnString(column) + "]" + ", ");
				sql.RemoveLast(", ");
			}
			sql.Append(@" from KeywordDayCustomReport");
			MySQLTools.GetWhere(wheres, ref sql, ref paramerList);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));
			ICommand icmd = new ICommand()
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = paramerList.ToArray()
			};
			return icmd;
		}

		/// <summary>
		/// Runs a select and maps each row to a model, reading only the requested columns. The
		/// other fields keep their defaults and their setters are not called. Null or empty columns
		/// mean every field is read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<MKeywordDayCustomReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayCustomReport[] columns)
		{
			MySqlString sql = new MySqlString();
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();
			sql.Append(@"select ");
			// Uses getColumnsStr, so the select list is built from enum member names. The reader
			// lookups below use GetColumnString names, so the two must name the same columns.
			getColumnsStr(columns, sql);
			sql.Append(@" from KeywordDayCustomReport");
			MySQLTools.GetWhere(wheres, ref sql, ref paramerList);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));
			// DicBools starts with every enum member set to true when no columns were given, and
			// to false otherwise. Every member gets an entry, so the indexer lookups below never
			// miss a key.
			Dictionary<EKeywordDayCustomReport, bool> DicBools = new Dictionary<EKeywordDayCustomReport, bool>();
			foreach (EKeywordDayCustomReport column in System.Enum.GetValues(typeof(EKeywordDayCustomReport)))
				DicBools[column] = columns == null || columns.Length == 0;
			// Marks each requested column as one to read. For columns {PlanID, ReportDate} only
			// those two entries become true, and the loop reads just those two fields from each
			// row.
			if (columns != null)
			{
				foreach (EKeywordDayCustomReport column in columns)
					DicBools[column] = true;
			}
			List<MKeywordDayCustomReport> list = new List<MKeywordDayCustomReport>();
			// The callback builds one model per row and adds it to list. The method returns
			// whatever the callback has added once GetDataReader returns.
			GetDataReader(connection, new ICommand { Connection = connection, SqlText = sql.ToString(), Parameters = paramerList.ToArray() }, (DbDataReader reader) => {
				while (reader.Read())
				{
					MKeywordDayCustomReport model = new MKeywordDayCustomReport();
					object obj = null;
					// A requested column holding DBNull leaves its setter uncalled, the same as an
					// unrequested column.
					if (DicBools[EKeywordDayCustomReport.KeywordID])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.KeywordID)];
						if (obj != DBNull.Value)
							model.SetKeywordID((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.PlanID])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.PlanID)];
						if (obj != DBNull.Value)
							model.SetPlanID((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.GroupID])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.GroupID)];
						if (obj != DBNull.Value)
							model.SetGroupID((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.IdeaID])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.IdeaID)];
						if (obj != DBNull.Value)
							model.SetIdeaID((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.ReportDate])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.ReportDate)];
						// Each field is unboxed to a fixed type: DateTime for ReportDate and
						// LastUpdateTime, Int32 for DeviceType, Int64 for most counts. The reader
						// must return exactly that boxed type, or the cast throws
						// InvalidCastException.
						if (obj != DBNull.Value)
							model.SetReportDate((DateTime)obj);
					}
					if (DicBools[EKeywordDayCustomReport.DeviceType])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.DeviceType)];
						if (obj != DBNull.Value)
							model.SetDeviceType((Int32)obj);
					}
					if (DicBools[EKeywordDayCustomReport.UsefulConversation])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulConversation)];
						if (obj != DBNull.Value)
							model.SetUsefulConversation((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.SumConversation])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumConversation)];
						if (obj != DBNull.Value)
							model.SetSumConversation((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.UsefulCustomer])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.UsefulCustomer)];
						if (obj != DBNull.Value)
							model.SetUsefulCustomer((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.SumCustomer])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumCustomer)];
						if (obj != DBNull.Value)
							model.SetSumCustomer((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.Message])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Message)];
						if (obj != DBNull.Value)
							model.SetMessage((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.SumMessage])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.SumMessage)];
						if (obj != DBNull.Value)
							model.SetSumMessage((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.Reserved1])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved1)];
						if (obj != DBNull.Value)
							model.SetReserved1((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.Reserved2])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved2)];
						// Reserved2, Reserved4 and Reserved6 are read as Double. The other
						// reserved fields are read as Int64.
						if (obj != DBNull.Value)
							model.SetReserved2((Double)obj);
					}
					if (DicBools[EKeywordDayCustomReport.Reserved3])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved3)];
						if (obj != DBNull.Value)
							model.SetReserved3((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.Reserved4])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved4)];
						if (obj != DBNull.Value)
							model.SetReserved4((Double)obj);
					}
					if (DicBools[EKeywordDayCustomReport.Reserved5])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved5)];
						if (obj != DBNull.Value)
							model.SetReserved5((Int64)obj);
					}
					if (DicBools[EKeywordDayCustomReport.Reserved6])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.Reserved6)];
						if (obj != DBNull.Value)
							model.SetReserved6((Double)obj);
					}
					if (DicBools[EKeywordDayCustomReport.LastUpdateTime])
					{
						obj = reader[MKeywordDayCustomReport.GetColumnString(EKeywordDayCustomReport.LastUpdateTime)];
						if (obj != DBNull.Value)
							model.SetLastUpdateTime((DateTime)obj);
					}

					// The model is added even when all its requested columns were DBNull, so the
					// list always has one entry per row read.
					list.Add(model);
				}
			});
			return list;
		}

		/// <summary>
		/// Selects the given expression, for example "max(ReportDate)", under the same conditions,
		/// group, sort and limit. It returns whatever the base ExecuteScalar yields for that
		/// command. The expression text is spliced in as given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
		{
			MySqlString sql = new MySqlString();
			List<SQLiteParameter> paramerList = new List<SQLiteParameter>();
			sql.Append(@"select ");
			sql.Append(sarchvalue);
			sql.Append(@" from KeywordDayCustomReport");
			MySQLTools.GetWhere(wheres, ref sql, ref paramerList);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));
			// Builds the parameters and clauses the same way as the selects, then hands the
			// command to the inherited ExecuteScalar on the same connection.
			return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = sql.ToString(), Parameters = paramerList.ToArray() });
		}
	}
}
