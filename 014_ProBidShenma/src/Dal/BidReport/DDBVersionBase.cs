/*
 * Builds SQLite command objects for the db_version table (single-row insert, multi-row spliced
 * insert, update, delete and two select forms) and also runs two reads itself. GetList reads rows
 * into MDBVersion models through the inherited GetDataReader, and ExecuteScalar passes its query
 * to base.ExecuteScalar. The builders return ICommand objects without running them, so the caller
 * runs them on the connection it passed in. Each builder pairs its SQL text with SQLiteParameter
 * entries named after MDBVersionBase.GetColumnString output. The condition, grouping, sorting and
 * limit text comes from MySQLTools helpers, appended after a fixed " Where " keyword. The methods
 * keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Data.SQLite;

namespace Pro.BidShenma.Dal.BidReport {
	/// <summary>
	/// Data-access base for the db_version table, which has four columns: DatabaseID, DataBaseVer,
	/// ProgramVer and UpdateTime. Every method is virtual or public so a derived class can replace
	/// how a command is built.
	/// </summary>
	public class DDBVersionBase : Pro.BidSqlite.DBSqliteManager {
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void getColumnsStr(Model.BidReport.ColumnName.EDBVersion[] columns, Pro.BidSqlite.MySqlString sb) {
			// Null and empty arrays are treated alike and select every column. Column text here is
			// the enum member name from ToString, whereas the select overload below uses
			// GetColumnString.
			if ( columns == null || columns.Length == 0 ) {
				sb.Append(" * ");
			}
			else {
				foreach ( Model.BidReport.ColumnName.EDBVersion v in columns ) {
					sb.Append("`" + v.ToString() + "`,");
				}

				// The loop leaves a comma after the last column. For example, {DataBaseVer,
				// ProgramVer} becomes `DataBaseVer`,`ProgramVer`, and RemoveLast is then called
				// with the comma.
				sb.RemoveLast(",");
			}
		}


		#region ICommand生成
		/// <summary>
		/// 生成Insert命令
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetInsertCommand(System.Data.Common.DbConnection connection, Model.BidReport.MDBVersion model) {
			string strCom = string.Empty;
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			// All four columns are written whatever the model's Is* flags say. Each placeholder is
			// "@" plus the same column string used for its parameter below, so text and parameters
			// line up by name.
			strCom = "Insert into `db_version`" +
				"(" +
				Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DatabaseID) + "," +
				Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer) + "," +
				Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer) + "," +
				Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime) +
				") " +
				"Values (" +
				"@" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DatabaseID) + "," +
				"@" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer) + "," +
				"@" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer) + "," +
				"@" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime) +
				")";

			// The parameter order matches the column list, but the names carry no "@" prefix. The
			// values come straight from the model, including unset ones.
			parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DatabaseID), Value = model.DatabaseID });
			parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer), Value = model.DataBaseVer });
			parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer), Value = model.ProgramVer });
			parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime), Value = model.UpdateTime });

			return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = strCom, Parameters = parameters.ToArray() };
		}

		/// <summary>
		/// 生成Insert拼接命令
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetInsertBySplicingCommand(System.Data.Common.DbConnection connection, List<Model.BidReport.MDBVersion> models, Pro.BidSqlite.EInsertPattern pattern = default(BidSqlite.EInsertPattern)) {
			// Row values are rendered into the SQL text by GetSplicingStr instead of being bound,
			// so this list stays empty and the command is returned with no parameters.
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();
			StringBuilder sb = new StringBuilder();

			// GetInsertPatternStr turns the pattern into the leading insert keyword. The default
			// enum value is used when the caller passes none.
			sb.Append(Pro.BidSqlite.MySQLTools.GetInsertPatternStr(pattern) + " into `db_version`(");
			sb.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DatabaseID) + "`,");
			sb.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer) + "`,");
			sb.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer) + "`,");
			sb.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime) + "`");
			sb.Append(") Values ");

			// Each model adds one tuple followed by a comma. Two models give ") Values (…),(…),"
			// before the trim below.
			foreach ( Model.BidReport.MDBVersion model in models ) {
				sb.Append("(");
				sb.Append(Pro.BidSqlite.MySQLTools.GetSplicingStr(model.DatabaseID) + ",");
				sb.Append(Pro.BidSqlite.MySQLTools.GetSplicingStr(model.DataBaseVer) + ",");
				sb.Append(Pro.BidSqlite.MySQLTools.GetSplicingStr(model.ProgramVer) + ",");
				sb.Append(Pro.BidSqlite.MySQLTools.GetSplicingStr(model.UpdateTime) + "");
				sb.Append("),");
			}

			// With at least one model, the last character is the comma after the final tuple, and
			// this removes it.
			sb.Remove(sb.Length - 1, 1);

			return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = parameters.ToArray() };
		}

		/// <summary>
		/// 生成Update命令
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, Model.BidReport.MDBVersion model, List<Pro.BidSqlite.SqlWhere> wheres) {
			// Only columns whose Is* flag is set go into SET. DatabaseID is never assigned here
			// because it is the default key in the WHERE part.
			Pro.BidSqlite.MySqlString strCom = new Pro.BidSqlite.MySqlString(2048);
			bool hasValue = false;
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			strCom.Append("UPDATE `db_version` SET ");

			if ( model.IsDataBaseVer ) {
				hasValue = true;
				strCom.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer) +
					"` = @" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer) + ",");
				parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer), Value = model.DataBaseVer });
			}
			if ( model.IsProgramVer ) {
				hasValue = true;
				strCom.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer) +
					"` = @" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer) + ",");
				parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer), Value = model.ProgramVer });
			}
			if ( model.IsUpdateTime ) {
				hasValue = true;
				strCom.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime) +
					"` = @" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime) + ",");
				parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime), Value = model.UpdateTime });
			}
			// Each assignment ends with a comma, so the last one is removed before the WHERE
			// keyword.
			strCom.RemoveLast(",");
			strCom.Append(" where ");

			// With no flag set there is nothing to update. The result then has empty SqlText and
			// no Parameters, so callers have to check SqlText before running it.
			if ( !hasValue ) {
				return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = "" };
			}
			else {
				// A null condition list falls back to matching the model's own DatabaseID. For
				// example, with only IsProgramVer set, the command has two parameters: ProgramVer
				// for SET and DatabaseID for WHERE.
				if ( wheres == null ) {
					strCom.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DatabaseID) +
					"` = @" + Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DatabaseID));
					// This parameter name comes from the enum's ToString, while the placeholder
					// above uses GetColumnString.
					parameters.Add(new SQLiteParameter() { ParameterName = Model.BidReport.ColumnName.EDBVersion.DatabaseID.ToString(), Value = model.DatabaseID });
				}
				else {
					// Caller conditions replace the DatabaseID match entirely. GetWhere appends
					// their text to the same buffer and adds their values to the same parameter
					// list.
					Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref strCom, ref parameters);
				}

				return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = strCom.ToString(), Parameters = parameters.ToArray() };
			}
		}

		/// <summary>
		/// 生成删除命令
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<Pro.BidSqlite.SqlWhere> wheres) {
			Pro.BidSqlite.MySqlString strCom = new Pro.BidSqlite.MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			strCom.Append("Delete From `db_version` Where ");

			// The whole WHERE clause comes from GetWhere. The text written here always ends in "
			// Where ", so what gets deleted depends entirely on the conditions passed in.
			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref strCom, ref parameters);

			return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = strCom.ToString(), Parameters = parameters.ToArray() };
		}

		/// <summary>
		/// 生成查询命令 自定义查询列
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetSelectCommand(System.Data.Common.DbConnection connection,
			List<Pro.BidSqlite.SqlWhere> wheres,
			List<Pro.BidSqlite.SqlSort> sorts,
			Pro.BidSqlite.SqlGroup group,
			Pro.BidSqlite.SqlLimit limit,
			string column) {
			Pro.BidSqlite.MySqlString strCom = new Pro.BidSqlite.MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			// The column argument is placed into the SQL text as given, so it can be any select
			// expression.
			strCom.Append("Select " + column + " From `db_version` Where ");

			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref strCom, ref parameters);

			// Group, sort and limit are appended in this order after the conditions, which places
			// GROUP BY before ORDER BY in the text.
			strCom.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			strCom.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			strCom.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));

			return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = strCom.ToString(), Parameters = parameters.ToArray() };
		}

		/// <summary>
		/// 生成查询命令
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetSelectCommand(System.Data.Common.DbConnection connection,
			List<Pro.BidSqlite.SqlWhere> wheres,
			List<Pro.BidSqlite.SqlSort> sorts,
			Pro.BidSqlite.SqlGroup group,
			Pro.BidSqlite.SqlLimit limit,
			params Model.BidReport.ColumnName.EDBVersion[] columns) {
			Pro.BidSqlite.MySqlString strCom = new Pro.BidSqlite.MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			strCom.Append("Select ");

			// Null or empty columns select every column with *. Otherwise each column is wrapped
			// in backticks using GetColumnString.
			if ( columns == null || columns.Length == 0 ) {
				strCom.Append(" * ");
			}
			else {
				foreach ( Model.BidReport.ColumnName.EDBVersion column in columns ) {
					strCom.Append("`" + Model.BidReport.MDBVersionBase.GetColumnString(column) + "`,");
				}

				strCom.RemoveLast(",");
			}

			strCom.Append(" From `db_version` Where ");

			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref strCom, ref parameters);

			strCom.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			strCom.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			strCom.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));

			return new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = strCom.ToString(), Parameters = parameters.ToArray() };
		}
		#endregion ICommand生成

		/// <summary>
		/// 根据条件获取对应的Model
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<Model.BidReport.MDBVersion> GetList(System.Data.Common.DbConnection connection,
			List<Pro.BidSqlite.SqlWhere> wheres,
			List<Pro.BidSqlite.SqlSort> sorts,
			Pro.BidSqlite.SqlGroup group,
			Pro.BidSqlite.SqlLimit limit,
			params Model.BidReport.ColumnName.EDBVersion[] columns) {
			Pro.BidSqlite.MySqlString strCom = new Pro.BidSqlite.MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			strCom.Append("Select ");
			// The column list is built by getColumnsStr, so the names come from enum ToString.
			getColumnsStr(columns, strCom);
			strCom.Append(" From `db_version` Where ");

			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref strCom, ref parameters);

			strCom.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			strCom.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			strCom.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));

			// Records which columns the query returns, so the reader only indexes fields that
			// exist in the result. With no columns, SELECT * is used and every entry is true.
			Dictionary<Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion, bool> dicBools = new Dictionary<BidShenma.Model.BidReport.ColumnName.EDBVersion, bool>();
			foreach ( Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion cv in Enum.GetValues(typeof(Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion)) ) {
				dicBools[cv] = ( columns == null || columns.Length == 0 ) ? true : false;
			}

			// For example, columns {ProgramVer} leaves only ProgramVer true, so the other three
			// model fields are never read and keep their defaults.
			if ( columns != null ) {
				foreach ( Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion cv in columns ) {
					dicBools[cv] = true;
				}
			}

			List<Model.BidReport.MDBVersion> list = new List<Model.BidReport.MDBVersion>();
			// GetDataReader calls this delegate with the open reader. The list is filled inside
			// the callback and returned once the call comes back.
			GetDataReader(connection, new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = strCom.ToString(), Parameters = parameters.ToArray() }, delegate (System.Data.Common.DbDataReader reader) {
				while ( reader.Read() ) {
					// A new model is created for each row, and every selected column is copied
					// through its Set method.
					Model.BidReport.MDBVersion model = new Model.BidReport.MDBVersion();
					object value = null;

					if ( dicBools[BidShenma.Model.BidReport.ColumnName.EDBVersion.DatabaseID] ) {
						value = reader[Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DatabaseID)];
						// A NULL column skips the setter, so the model field keeps its default.
						// Non-null values are cast directly, which requires the stored type to be
						// a string (or a DateTime for UpdateTime).
						if ( value != DBNull.Value ) {
							model.SetDatabaseID( (string)value);
						}
					}

					if ( dicBools[BidShenma.Model.BidReport.ColumnName.EDBVersion.DataBaseVer] ) {
						value = reader[Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.DataBaseVer)];
						if ( value != DBNull.Value ) {
							model.SetDataBaseVer( (string)value);
						}
					}

					if ( dicBools[BidShenma.Model.BidReport.ColumnName.EDBVersion.ProgramVer] ) {
						value = reader[Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.ProgramVer)];
						if ( value != DBNull.Value ) {
							model.SetProgramVer( (string)value);
						}
					}

					if ( dicBools[BidShenma.Model.BidReport.ColumnName.EDBVersion.UpdateTime] ) {
						value = reader[Model.BidReport.MDBVersionBase.GetColumnString(Model.BidReport.ColumnName.EDBVersion.UpdateTime)];
						if ( value != DBNull.Value ) {
							model.SetUpdateTime( (DateTime)value);
						}
					}

					list.Add(model);
				}
			} );
			return list;
		}

		/// <summary>
		/// 查询到第1条记录的列的值(通常只搜索出一条记录)
		/// </summary>
		/// <param name="wheres">查询条件</param>
		/// <param name="sorts">排序</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ExecuteScalar(System.Data.Common.DbConnection connection,
			List<Pro.BidSqlite.SqlWhere> wheres,
			List<Pro.BidSqlite.SqlSort> sorts,
			Pro.BidSqlite.SqlGroup group,
			Pro.BidSqlite.SqlLimit limit,
			string sarchvalue) {
			Pro.BidSqlite.MySqlString strCom = new Pro.BidSqlite.MySqlString();
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			strCom.Append("Select ");
			// sarchvalue becomes the select expression verbatim, for example an aggregate over a
			// column. Its text is not quoted or checked.
			strCom.Append(sarchvalue);
			strCom.Append(" From `db_version` Where ");

			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref strCom, ref parameters);

			strCom.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			strCom.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			strCom.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));

			// The result is whatever base.ExecuteScalar returns for this command, passed through
			// unchanged.
			return base.ExecuteScalar(connection, new Pro.BidSqlite.ICommand() { Connection = connection, SqlText = strCom.ToString(), Parameters = parameters.ToArray() });
		}
	}
}
