/*
 * Builds and runs SQLite commands for the table [t_keyword_day_report_downloaded_date], whose only
 * mapped column is ReportDate. Each builder packs a connection, SQL text and SQLite parameters
 * into an ICommand. GetList and ExecuteScalar also run that command through methods inherited from
 * DBSqliteManager. Conditions come from MySQLTools.GetWhere, which appends to the shared sql text
 * and parameter list passed by ref. Group, sort and limit fragments are appended after the
 * conditions.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Text;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
namespace Pro.BidQH360.Dal.BidData
{
	/// <summary>
	/// 数据层：表[t_keyword_day_report_downloaded_date]的数据服务类基类
	/// </summary>
	public class DKeywordDayReportDownloadedDateBase : DBSqliteManager
	{
		/// <summary>
		/// 获取列字符串
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="columns"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void getColumnsStr(EKeywordDayReportDownloadedDate[] columns, MySqlString sb)
		{
			// A null or empty column array means select every column. Otherwise each enum name is
			// wrapped in brackets, giving for example "[ReportDate]".
			if (columns == null || columns.Length == 0)
				sb.Append(" * ");
			else
			{
				// Each entry ends with a comma, so the comma after the last one must be stripped
				// next.
				foreach (var item in columns)
					sb.Append("[" + item.ToString() + "],");
				// Drops the trailing comma left by the loop, so "[ReportDate]," becomes
				// "[ReportDate]".
				sb.RemoveLast(",");
			}
		}

		/// <summary>
		/// （1）生成插入命令
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayReportDownloadedDate model)
		{
			string sql = string.Empty;
			var pmss = new List<SQLiteParameter>();

			// The parameter placeholder reuses the column name, so the value is bound as
			// @ReportDate.
			sql = "Insert Into [t_keyword_day_report_downloaded_date]([" + MKeywordDayReportDownloadedDateBase.GetColumnString(EKeywordDayReportDownloadedDate.ReportDate) + "]) VALUES(@" + MKeywordDayReportDownloadedDateBase.GetColumnString(EKeywordDayReportDownloadedDate.ReportDate) + ")";
			// The value is passed as a parameter rather than written into the SQL text.
			pmss.Add(new SQLiteParameter { ParameterName = MKeywordDayReportDownloadedDateBase.GetColumnString(EKeywordDayReportDownloadedDate.ReportDate), Value = model.ReportDate });
			return new ICommand
			{
				Connection = connection,
				SqlText = sql,
				Parameters = pmss.ToArray(),
			};
		}

		/// <summary>
		/// (2)生成插入命令
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="models"></param>
		/// <param name="pattern"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKeywordDayReportDownloadedDate> models, EInsertPattern pattern = EInsertPattern.Normal)
		{
			List<SQLiteParameter> pmss = new List<SQLiteParameter>();
			StringBuilder sb = new StringBuilder();

			// GetInsertPatternStr supplies the leading verb for the chosen pattern, so callers can
			// vary the insert statement without changing the rest of the text.
			sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " into [t_keyword_day_report_downloaded_date](");
			sb.Append("[" + MKeywordDayReportDownloadedDateBase.GetColumnString(EKeywordDayReportDownloadedDate.ReportDate) + "]");
			sb.Append(") values ");

			// Each model becomes one value tuple. The value is spliced into the SQL text by
			// GetSplicingStr, so pmss stays empty and no parameters are bound.
			foreach (var item in models)
			{
				sb.Append("(" + MySQLTools.GetSplicingStr(item.ReportDate) + "),");
			}

			// Removes the comma after the last tuple. For two models with dates d1 and d2 the text
			// ends "values (d1),(d2)".
			sb.Remove(sb.Length - 1, 1);

			return new ICommand
			{
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = pmss.ToArray(),
			};
		}


		/// <summary>
		/// 更新命令
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="model"></param>
		/// <param name="wheres"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetUpdateCommand(DbConnection connection, MKeywordDayReportDownloadedDate model, List<SqlWhere> wheres)
		{
			MySqlString sql = new MySqlString(2048);
			bool first = false;
			var pmss = new List<SQLiteParameter>();

			sql.Append("Update [t_keyword_day_report_downloaded_date] Set ");

			sql.RemoveLast(",");

			sql.Append(" Where ");

			if (!first)
			{
				return new ICommand
				{
					Connection = connection,
					SqlText = "update command : no column has been modified in this scenario!",
				};
			}
			else
			{

				// With no conditions given, the target row is matched on its own ReportDate, taken
				// from the model.
				if (wheres == null)
				{
					sql.Append("[" + MKeywordDayReportDownloadedDateBase.GetColumnString(EKeywordDayReportDownloadedDate.ReportDate) + "]=@" + MKeywordDayReportDownloadedDateBase.GetColumnString(EKeywordDayReportDownloadedDate.ReportDate));
					pmss.Add(new SQLiteParameter { ParameterName = EKeywordDayReportDownloadedDate.ReportDate.ToString(), Value = model.ReportDate });
				}
				else
				{
					// Caller-supplied conditions replace the ReportDate match. GetWhere appends
					// both the clause text and its parameters.
					MySQLTools.GetWhere(wheres, ref sql, ref pmss);
				}
			}

			return new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = pmss.ToArray(),
			};
		}

		/// <summary>
		/// （4）返回一个删除命令
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="wheres"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
		{
			MySqlString sql = new MySqlString();
			var pmss = new List<SQLiteParameter>();

			sql.Append("Delete From [t_keyword_day_report_downloaded_date] ");
			// Which rows are deleted depends entirely on the clauses GetWhere builds from wheres.
			MySQLTools.GetWhere(wheres, ref sql, ref pmss);

			return new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = pmss.ToArray(),
			};
		}

		/// <summary>
		/// (5)返回一个查询命令(有带group分组列)
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="wheres"></param>
		/// <param name="sorts"></param>
		/// <param name="column"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, String column)
		{
			MySqlString sql = new MySqlString();
			var pmss = new List<SQLiteParameter>();

			// The column argument is inserted as raw SQL text, so it may be a list of names or an
			// expression.
			sql.Append("Select " + column + " From [t_keyword_day_report_downloaded_date] ");
			// Clauses are appended in a fixed order: conditions, group, sort, then limit.
			MySQLTools.GetWhere(wheres, ref sql, ref pmss);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));

			return new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = pmss.ToArray(),
			};
		}


		/// <summary>
		/// 返回一个查询命令(有带group分组列)
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="wheres"></param>
		/// <param name="sorts"></param>
		/// <param name="columns"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayReportDownloadedDate[] columns)
		{
			MySqlString sql = new MySqlString();
			var pmss = new List<SQLiteParameter>();

			sql.Append("Select ");

			// Same column rule as getColumnsStr, except that names come from GetColumnString
			// rather than the enum's ToString.
			if (columns == null || columns.Length == 0)
				sql.Append(" * ");
			else
			{
				foreach (var item in columns)
					sql.Append("[" + MKeywordDayReportDownloadedDateBase.GetColumnString(item) + "],");
				sql.RemoveLast(",");
			}

			sql.Append(" From [t_keyword_day_report_downloaded_date] ");
			MySQLTools.GetWhere(wheres, ref sql, ref pmss);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));

			return new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = pmss.ToArray(),
			};
		}


		/// <summary>
		/// （6）返回一个查询的结果集
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="wheres"></param>
		/// <param name="sorts"></param>
		/// <param name="columns"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<MKeywordDayReportDownloadedDate> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayReportDownloadedDate[] columns)
		{
			List<MKeywordDayReportDownloadedDate> list = null;
			MySqlString sql = new MySqlString();
			var pmss = new List<SQLiteParameter>();
			sql.Append("Select ");

			// Builds the column list. Null or empty columns gives " * ", which decides below which
			// fields get read.
			getColumnsStr(columns, sql);

			sql.Append(" From [t_keyword_day_report_downloaded_date] ");

			MySQLTools.GetWhere(wheres, ref sql, ref pmss);

			sql.Append(MySQLTools.GroupToString(group));

			sql.Append(MySQLTools.SortToString(sorts));

			sql.Append(MySQLTools.LimitToString(limit));

			// Records, for every enum value, whether its column is in the SELECT. With no columns
			// requested all flags are true. Otherwise they start false and only the listed columns
			// are set true. This way the reader is asked only for fields the query actually
			// returned.
			var DicBools = new Dictionary<EKeywordDayReportDownloadedDate, Boolean>();
			foreach (EKeywordDayReportDownloadedDate item in System.Enum.GetValues(typeof(EKeywordDayReportDownloadedDate)))
				DicBools[item] = columns == null || columns.Length == 0;
			// The guard is needed because a null array cannot be enumerated. A null array already
			// left every flag true above.
			if (columns != null)
			{
				foreach (var item in columns)
					DicBools[item] = true;
			}

			list = new List<MKeywordDayReportDownloadedDate>();

			// GetDataReader runs the command and hands the reader to this callback, which fills
			// list. If the query returns no rows, list stays empty rather than null.
			GetDataReader(connection, new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = pmss.ToArray(),
			}, (reader) =>
			{
				while (reader.Read())
				{
					var model = new MKeywordDayReportDownloadedDate();
					Object obj = null;

					// Reads ReportDate only when it was selected. When it was not, the model keeps
					// its default value.
					if (DicBools[EKeywordDayReportDownloadedDate.ReportDate])
					{
						obj = reader[MKeywordDayReportDownloadedDateBase.GetColumnString(EKeywordDayReportDownloadedDate.ReportDate)];
						// A database NULL leaves the model untouched. Any other value is cast to
						// DateTime before SetReportDate stores it.
						if (obj != DBNull.Value)
							model.SetReportDate((DateTime)obj);
					}
					list.Add(model);
				}
			});

			// One model per row, in the order the reader returned them.
			return list;
		}

		/// <summary>
		/// 执行指定命令获取一个指定类型的标量
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="wheres"></param>
		/// <param name="sorts"></param>
		/// <param name="group"></param>
		/// <param name="sarchvalue"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, String sarchvalue)
		{
			MySqlString sql = new MySqlString();
			var pmss = new List<SQLiteParameter>();
			sql.Append("Select ");

			// sarchvalue is written raw into the SELECT list, so it carries the scalar expression
			// itself, for example count(*).
			sql.Append(sarchvalue);

			sql.Append(" From [t_keyword_day_report_downloaded_date] ");

			MySQLTools.GetWhere(wheres, ref sql, ref pmss);

			sql.Append(MySQLTools.GroupToString(group));

			sql.Append(MySQLTools.SortToString(sorts));

			sql.Append(MySQLTools.LimitToString(limit));

			// The inherited ExecuteScalar runs the built command, and its result is returned as an
			// untyped object.
			return base.ExecuteScalar(connection, new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = pmss.ToArray(),
			});
		}
	}
}
