/*
 * Builds SQLite commands for the KeywordDayReportDownloadedDate table, whose only mapped column is
 * ReportDate, and runs its reads. Each builder writes SQL text into a MySqlString or
 * StringBuilder, collects SQLiteParameter values in a list, and wraps both with the connection in
 * an ICommand without executing it. The select paths share one shape: "select … from
 * KeywordDayReportDownloadedDate t where", then MySQLTools.GetWhere appends conditions and
 * parameters, followed by group, sort and limit text. GetList and ExecuteScalar go further and run
 * the built text through inherited DBSqliteManager members.
 */
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
namespace Pro.BidShenma.Dal.BidData
{
	using Pro.BidShenma.Model.BidData;
	using Pro.BidSqlite;
	using System;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Data.SQLite;
	using System.Runtime.CompilerServices;
	using System.Text;

	/// <summary>
	/// DKeywordDayReportDownloadedDate数据库访问器
	/// </summary>
	public class DKeywordDayReportDownloadedDateBase : DBSqliteManager
	{
		/// <summary>
		/// Writes the select list into sb. A null or empty array gives "*"; otherwise it writes
		/// each enum member's own name followed by a comma, then drops the trailing comma, so
		/// [ReportDate] yields "ReportDate". It adds no "t." prefix and does not call
		/// GetColumnString, unlike the params overload of GetSelectCommand.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void getColumnsStr(ColumnName.EKeywordDayReportDownloadedDate[] columns, MySqlString sb)
		{
			if (((columns == null) || (columns.Length == 0)))
			{
				sb.Append("*");
				return;
			}
			foreach (ColumnName.EKeywordDayReportDownloadedDate column in columns)
			{
				sb.Append("" + column.ToString() + ",");
			}
			sb.RemoveLast(",");
		}
		
		/// <summary>
		/// 生成插入的命令
		/// </summary>
		/// <param name="connection">上下文连接</param>
		/// <param name="model">数据模型</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayReportDownloadedDate model)
		{
			string sqlText = string.Empty;
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			// The column list and the "@" placeholder both come from GetColumnString(ReportDate),
			// so the placeholder and the parameter added below share one name.
			sqlText = ((("insert into KeywordDayReportDownloadedDate(" + MKeywordDayReportDownloadedDate.GetColumnString(ColumnName.EKeywordDayReportDownloadedDate.ReportDate)) 
						+ ") values (@" 
						+ MKeywordDayReportDownloadedDate.GetColumnString(ColumnName.EKeywordDayReportDownloadedDate.ReportDate) + ")"));
			parameters.Add(new SQLiteParameter
									{
										ParameterName = MKeywordDayReportDownloadedDate.GetColumnString(ColumnName.EKeywordDayReportDownloadedDate.ReportDate),
										Value = model.ReportDate
									});
			// Nothing runs here; the caller executes the returned command on the given connection.
			ICommand command = new ICommand
									{
										Connection = connection,
										SqlText = sqlText,
										Parameters = parameters.ToArray()
									};
			return command;
		}
		
		/// <summary>
		/// 生成批量插入的命令(通过Sql语句的拼接)
		/// </summary>
		/// <param name="connection">上下文连接</param>
		/// <param name="models">批插入的数据模型列表</param>
		/// <param name="pattern">插入模式(类型)</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKeywordDayReportDownloadedDate> models, EInsertPattern pattern = EInsertPattern.Insert)
		{
			// This list stays empty, because every value is spliced into the SQL text by
			// MySQLTools.GetSplicingStr instead of being bound.
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			StringBuilder sqlText = new StringBuilder();
			// GetInsertPatternStr supplies the leading keyword for the chosen pattern, which
			// defaults to EInsertPattern.Insert.
			sqlText.Append((MySQLTools.GetInsertPatternStr(pattern) + "into KeywordDayReportDownloadedDate("));
			sqlText.Append(("" 
							+ MKeywordDayReportDownloadedDate.GetColumnString(ColumnName.EKeywordDayReportDownloadedDate.ReportDate)));
			sqlText.Append(")values");
			// Each model adds a "(value)," group, so two models give "values(a),(b),".
			foreach (MKeywordDayReportDownloadedDate model in models)
			{
				sqlText.Append((""
								+ ("(" 
								+ (MySQLTools.GetSplicingStr(model.ReportDate) + "),"))));
			}
			// Removes the single last character, the comma left after the final group.
			sqlText.Remove((sqlText.Length - 1), 1);
			ICommand command = new ICommand
									{
										Connection = connection,
										SqlText = sqlText.ToString(),
										Parameters = parameters.ToArray()
									};
			return command;
		}

		/// <summary>
		/// 生成修改的命令
		/// </summary>
		/// <param name="connection">上下文连接</param>
		/// <param name="model">数据模型</param>
		/// <param name="wheres">筛选条件</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetUpdateCommand(DbConnection connection, MKeywordDayReportDownloadedDate model, List<SqlWhere> wheres = null)
		{
			MySqlString sqlText = new MySqlString(2048);
			bool flag = false;
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sqlText.Append("update KeywordDayReportDownloadedDate set ");
			sqlText.RemoveLast(",");
			sqlText.Append(" where");
			if ((!flag))
			{
				return new ICommand
				{
					Connection = connection,
					SqlText = "update KeywordDayReportDownloadedDate set where 1=0"
				};
			}
			if ((wheres == null))
			{
				sqlText.Append(" ");
				sqlText.Append(("" + MKeywordDayReportDownloadedDate.GetColumnString(ColumnName.EKeywordDayReportDownloadedDate.ReportDate) + "=(@" 
								+ MKeywordDayReportDownloadedDate.GetColumnString(ColumnName.EKeywordDayReportDownloadedDate.ReportDate)));
				parameters.Add(new SQLiteParameter
										{
											ParameterName = ColumnName.EKeywordDayReportDownloadedDate.ReportDate.ToString(),
											Value = model.ReportDate
										});
			}
			else
			{
				MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
			}
			ICommand command = new ICommand
									{
										Connection = connection,
										SqlText = sqlText.ToString(),
										Parameters = parameters.ToArray()
									};
			return command;
		}
		
		/// <summary>
		/// 生成删除的命令
		/// </summary>
		/// <param name="connection">上下文连接</param>
		/// <param name="wheres">筛选条件</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
		{
			// The text ends at "where", so the statement depends on GetWhere to supply everything
			// after it.
			MySqlString sqlText = new MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sqlText.Append("delete from KeywordDayReportDownloadedDate where");
			MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
			ICommand command = new ICommand
									{
										Connection = connection,
										SqlText = sqlText.ToString(),
										Parameters = parameters.ToArray()
									};
			return command;
		}

        /// <summary>
        /// The column string goes into the SQL verbatim, so it can be a plain list or an expression
        /// such as "count(*)". The table is aliased as t, so where, sort and group text can refer
        /// to t.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection
            , List<SqlWhere> wheres
            , List<SqlSort> sorts
            , SqlGroup group
            , SqlLimit limit
            , string column)
		{
			MySqlString sqlText = new MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sqlText.Append("select " + column + " from KeywordDayReportDownloadedDate t where");
            MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
			// Clauses are appended in the order group, sort, limit. Callers combining them get the
			// SQL in exactly that order.
			sqlText.Append(MySQLTools.GroupToString(group));
			sqlText.Append(MySQLTools.SortToString(sorts));
			sqlText.Append(MySQLTools.LimitToString(limit));
			ICommand result = new ICommand
			{
				Connection = connection,
				SqlText = sqlText.ToString(),
				Parameters = parameters.ToArray()
			};

			return result;
		}
		
		/// <summary>
		/// 生成查询的命令
		/// </summary>
		/// <param name="connection">上下文连接</param>
		/// <param name="wheres">筛选条件</param>
		/// <param name="sorts">排序条件</param>
		/// <param name="group">分组条件</param>
		/// <param name="limit">筛选长度条件(分页)</param>
		/// <param name="columns">要查询的列</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection
                , List<SqlWhere> wheres
                , List<SqlSort> sorts
                , SqlGroup group
                , SqlLimit limit
                , params ColumnName.EKeywordDayReportDownloadedDate[] columns)
		{
			// Unlike getColumnsStr, this overload prefixes each column with "t." and resolves its
			// name through GetColumnString. A null or empty array still selects "*".
			MySqlString sqlText = new MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sqlText.Append("select ");
			if (((columns == null) 
						|| (columns.Length == 0)))
			{
				sqlText.Append("*");
			}
			else
			{
				foreach (ColumnName.EKeywordDayReportDownloadedDate column in columns)
				{
					sqlText.Append("t." + MKeywordDayReportDownloadedDate.GetColumnString(column) + ",");
				}
				sqlText.RemoveLast(",");
			}
			sqlText.Append(" from KeywordDayReportDownloadedDate t where");
			MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
			sqlText.Append(MySQLTools.GroupToString(group));
			sqlText.Append(MySQLTools.SortToString(sorts));
			sqlText.Append(MySQLTools.LimitToString(limit));
			ICommand result = new ICommand
									{
										Connection = connection,
										SqlText = sqlText.ToString(),
										Parameters = parameters.ToArray()
									};
			return result;
		}
		
		/// <summary>
		/// 查询全部(更高效方式)
		/// </summary>
		/// <param name="connection">上下文连接</param>
		/// <param name="wheres">筛选条件</param>
		/// <param name="sorts">排序条件</param>
		/// <param name="group">分组条件</param>
		/// <param name="limit">筛选长度条件(分页)</param>
		/// <param name="columns">要查询的列</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<MKeywordDayReportDownloadedDate> GetList(DbConnection connection
															, List<SqlWhere> wheres
															, List<SqlSort> sorts
															, SqlGroup group
															, SqlLimit limit
															, params ColumnName.EKeywordDayReportDownloadedDate[] columns)
		{
			MySqlString sqlText = new MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sqlText.Append("select ");
			// GetList builds its select list through getColumnsStr, so the names are enum member
			// names without the "t." prefix.
			getColumnsStr(columns, sqlText);
			sqlText.Append(" from KeywordDayReportDownloadedDate t where");
			MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
			sqlText.Append(MySQLTools.GroupToString(group));
			sqlText.Append(MySQLTools.SortToString(sorts));
			sqlText.Append(MySQLTools.LimitToString(limit));
			// Records which columns the reader may read. When no columns are requested, every enum
			// member is set to true. Otherwise every member starts false and only the requested
			// ones become true, so [ReportDate] leaves just ReportDate readable. A duplicated
			// column is harmless because it is only reassigned.
			Dictionary<ColumnName.EKeywordDayReportDownloadedDate, bool> dicBools= new Dictionary<ColumnName.EKeywordDayReportDownloadedDate,bool>();
			foreach (ColumnName.EKeywordDayReportDownloadedDate column in Enum.GetValues(typeof(ColumnName.EKeywordDayReportDownloadedDate)))
			{
				// Evaluated for every enum member, so each member has a key before the row loop
				// looks it up.
				dicBools[column]=(columns == null)
						|| (columns.Length == 0);
			}

			if (columns != null)
			{
				foreach (ColumnName.EKeywordDayReportDownloadedDate column in columns)
				{
					dicBools[column]=true;
				}
			}

			List<MKeywordDayReportDownloadedDate> list = new List<MKeywordDayReportDownloadedDate>();
			// GetDataReader runs the command and passes the open reader to the delegate. The list
			// is filled inside the delegate and returned after the call finishes.
			GetDataReader
				( connection,
				new ICommand
					{
						Connection = connection,
						SqlText = sqlText.ToString(),
						Parameters = parameters.ToArray()
					}, 
				delegate(DbDataReader reader)
				{
					// One model is created per row and appended in the order the query returned
					// the rows.
					while ((reader.Read() 
								== true))
					{
						MKeywordDayReportDownloadedDate model = new MKeywordDayReportDownloadedDate();
						object val = null;

						#region 读取数据
						{
							{
								// Reading is gated by dicBools because indexing a DbDataReader by
								// a column name that is not in the result set throws.
								if (dicBools[ColumnName.EKeywordDayReportDownloadedDate.ReportDate]==true)
								{
									val = reader[MKeywordDayReportDownloadedDate.GetColumnString(ColumnName.EKeywordDayReportDownloadedDate.ReportDate)];
									// A NULL column leaves the model's ReportDate unset. Any other
									// value is cast directly to DateTime, so the provider must
									// return it as a DateTime.
									if ((val
												!= DBNull.Value))
									{
										model.SetReportDate(((DateTime)(val)));
									}
								}
							}
						}
						#endregion

						list.Add(model);
					}
				});
			return list;
		}
		
		#region 稳定版
		/// <summary>
		/// 查询数据的行数
		/// </summary>
		/// <param name="connection">上下文连接</param>
		/// <param name="wheres">筛选条件</param>
		/// <param name="sorts">排序条件</param>
		/// <param name="group">分组条件</param>
		/// <param name="limit">筛选长度条件(分页)</param>
		/// <param name="sarchvalue">聚合搜索值</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Object ExecuteScalar(DbConnection connection
									, List<SqlWhere> wheres
									, List<SqlSort> sorts
									, SqlGroup group
									, SqlLimit limit
									, string sarchvalue)
		{
			// Returns the result of a single select expression over the filtered rows. For
			// example, sarchvalue "count(1)" gives "select count(1) from
			// KeywordDayReportDownloadedDate t where …" with the where, group, sort and limit text
			// appended.
			MySqlString sqlText = new MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			sqlText.Append("select ");
			// sarchvalue is appended without any checks, so the caller controls the whole select
			// expression.
			sqlText.Append(sarchvalue);
			sqlText.Append(" from KeywordDayReportDownloadedDate t where");
			MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
			sqlText.Append(MySQLTools.GroupToString(group));
			sqlText.Append(MySQLTools.SortToString(sorts));
			sqlText.Append(MySQLTools.LimitToString(limit));
			// Execution and the shape of the returned object are left to the inherited
			// DBSqliteManager.ExecuteScalar.
			return base.ExecuteScalar(connection,
								new ICommand
									{
										Connection = connection,
										SqlText = sqlText.ToString(),
										Parameters = parameters.ToArray()
									});
		}
		#endregion
	}
}
