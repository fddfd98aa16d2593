/*
 * Builds parameterized SQLite commands for the Report table (insert, update, delete and select),
 * and runs two of them itself. GetList reads rows into MReport models, and ExecuteScalar returns a
 * single value, both through the inherited DBSqliteManager helpers. Each builder starts from a
 * fixed SQL prefix in a MySqlString buffer. It then has MySQLTools.GetWhere append condition text
 * to that buffer and matching parameters to a shared list, and where present adds group, sort and
 * limit text in that order. Insert always writes all seven columns, while update writes only the
 * fields whose Is flags are set on the model.
 */
namespace Pro.BidSogou.Dal.BidData {
	/// <summary>
	/// 表：Report 数据层
	/// </summary>
	public class DReportBase : Pro.BidSqlite.DBSqliteManager {

		/// <summary>
		/// 获取查询字符串
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void getColumnsStr(Pro.BidSogou.Model.BidData.ColumnName.EReport[] columns, Pro.BidSqlite.MySqlString sb) {
			// A null or empty array selects every column with a star. Otherwise each name is
			// written in brackets followed by a comma, so {AccountID, ReportType} becomes
			// [AccountID],[ReportType],. Names here come from the enum's ToString rather than
			// GetColumnString.
			if (columns == null || columns.Length == 0) sb.Append("*");
			else {
				foreach (Pro.BidSogou.Model.BidData.ColumnName.EReport c in columns)
					sb.Append("["+c.ToString()+"],");
				// Runs once after the loop to drop the comma left by the last column, giving
				// [AccountID],[ReportType].
				sb.RemoveLast(",");
			}
		}


		/// <summary>
		/// 根据model得到插入的Command
		/// </summary>
		/// <param name="model">模型</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetInsertCommand(System.Data.Common.DbConnection connection, Pro.BidSogou.Model.BidData.MReport model) {
			// Lists the seven columns in a fixed order. Each VALUES placeholder is
			// ParameterConnector followed by the same column string, so it matches by name a
			// parameter added below.
			string sql = string.Empty;
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> lsParam = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			sql = "INSERT INTO Report(" +
						 Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid) + ", " +
						 Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID) + ", " +
						 Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType) + ", " +
						 Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate) + ", " +
						 Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData) + ", " +
						 Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime) + ", " +
						 Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime) + ") VALUES (" +
						 ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid) + ", " +
						 ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID) + ", " +
						 ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType) + ", " +
						 ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate) + ", " +
						 ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData) + ", " +
						 ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime) + ", " +
						 ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime) + ");";
			// Parameter names are the bare column strings without the connector. Values are read
			// straight from the model whatever its Is flags say, so every field is written,
			// including ones never set.
			lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid),
						Value = model.Reportuuid
					}
			);
			lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID),
						Value = model.AccountID
					}
			);
			lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType),
						Value = model.ReportType
					}
			);
			lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate),
						Value = model.StartDate
					}
			);
			lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData),
						Value = model.EndData
					}
			);
			lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime),
						Value = model.UpdateTime
					}
			);
			lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime),
						Value = model.CreateTime
					}
			);

			// The command is only built here, not executed; the caller runs it on the given
			// connection.
			return new Pro.BidSqlite.ICommand() {
				Connection = connection,
				SqlText = sql,
				Parameters = lsParam.ToArray()
			};
		}

		/// <summary>
		/// 根据model得到更新的Command
		/// </summary>
		/// <param name="model">model</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, Pro.BidSogou.Model.BidData.MReport model, System.Collections.Generic.List<Pro.BidSqlite.SqlWhere> wheres) {
			// The UPDATE text is assembled piece by piece in this buffer, and the conditions are
			// appended to it later.
			Pro.BidSqlite.MySqlString sb = new Pro.BidSqlite.MySqlString(2048);
			// isAnd records whether at least one SET assignment was written, which later decides
			// between an update and the plain select fallback.
			bool isAnd = false;
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> lsParam = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			sb.Append("UPDATE Report SET ");
			// Each block below runs only when the model's flag for that field is set. It appends
			// [column]=placeholder with a trailing comma and adds the matching parameter.
			// Reportuuid has no block, so it is never changed here and serves as the default key.
			if (model.IsAccountID) {
				isAnd = true;
				sb.Append("[" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID) + "]=" + ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID) + ",");
				lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID),
						Value = model.AccountID
					}
				);
			}
			if (model.IsReportType) {
				isAnd = true;
				sb.Append("[" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType) + "]=" + ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType) + ",");
				lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType),
						Value = model.ReportType
					}
				);
			}
			if (model.IsStartDate) {
				isAnd = true;
				sb.Append("[" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate) + "]=" + ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate) + ",");
				lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate),
						Value = model.StartDate
					}
				);
			}
			if (model.IsEndData) {
				isAnd = true;
				sb.Append("[" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData) + "]=" + ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData) + ",");
				lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData),
						Value = model.EndData
					}
				);
			}
			if (model.IsUpdateTime) {
				isAnd = true;
				sb.Append("[" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime) + "]=" + ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime) + ",");
				lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime),
						Value = model.UpdateTime
					}
				);
			}
			if (model.IsCreateTime) {
				isAnd = true;
				sb.Append("[" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime) + "]=" + ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime) + ",");
				lsParam.Add(
					new System.Data.SQLite.SQLiteParameter() {
						ParameterName = Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime),
						Value = model.CreateTime
					}
				);
			}
			// Drops the comma after the last assignment. For example, with AccountID and
			// ReportType flagged the text becomes UPDATE Report SET
			// [AccountID]=…AccountID,[ReportType]=…ReportType before " WHERE " is added.
			sb.RemoveLast(",");
			sb.Append(" WHERE ");
			// With no flag set, the text built so far is thrown away and a command selecting the
			// whole table is returned instead, with no parameters. A caller executing it gets no
			// update.
			if (!isAnd) {
				return new Pro.BidSqlite.ICommand() {
					Connection = connection,
					SqlText = "Select * From Report"
				};
			}
			else {
				// A null condition list keys the update on the model's Reportuuid. The parameter
				// name is taken from the enum's ToString while the placeholder uses
				// GetColumnString, so both must produce the same text for the value to bind.
				if (wheres == null) {
					sb.Append(" 1=1 And ");
					sb.Append("[" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid) + "]=" + ParameterConnector + Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid));
					lsParam.Add(
						new System.Data.SQLite.SQLiteParameter() {
							ParameterName = Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid.ToString(),
							Value = model.Reportuuid
						}
					);

				}
				else {
					// Any non-null list, including an empty one, goes to GetWhere. It receives the
					// buffer and the parameter list by ref and appends its conditions after the
					// assignments.
					Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref sb, ref lsParam);
				}
				return new Pro.BidSqlite.ICommand() {
					Connection = connection,
					SqlText = sb.ToString(),
					Parameters = lsParam.ToArray()
				};
			}
		}

		/// <summary>
		/// 获取删除的Command
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, System.Collections.Generic.List<Pro.BidSqlite.SqlWhere> wheres) {
			// No model is involved. Since the prefix ends with Where, the rows removed are decided
			// entirely by the conditions GetWhere appends.
			Pro.BidSqlite.MySqlString sb = new Pro.BidSqlite.MySqlString();
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> lsParam = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			sb.Append("Delete From Report Where ");
			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref sb, ref lsParam);
			return new Pro.BidSqlite.ICommand() {
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = lsParam.ToArray()
			};
		}

		/// <summary>
		/// 获取查询的Commamd
		/// </summary>
		/// <param name="column">类似 Count(columnanme) 或 max(columnname) 等等</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetSelectCommand(System.Data.Common.DbConnection connection, System.Collections.Generic.List<Pro.BidSqlite.SqlWhere> wheres, System.Collections.Generic.List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, string column) {
			Pro.BidSqlite.MySqlString sb = new Pro.BidSqlite.MySqlString();
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> lsParam = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			// The column text is inserted verbatim into the select list. For example,
			// "Count(AccountID)" yields Select Count(AccountID) From Report Where followed by the
			// conditions.
			sb.Append("Select " + column + " From Report Where ");
			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref sb, ref lsParam);
			// Group, sort and limit text follow the conditions in this fixed order, each produced
			// by the shared helpers.
			sb.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			sb.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			sb.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));
			return new Pro.BidSqlite.ICommand() {
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = lsParam.ToArray()
			};
		}

		/// <summary>
		/// 获取查询的Commamd
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Pro.BidSqlite.ICommand GetSelectCommand(System.Data.Common.DbConnection connection, System.Collections.Generic.List<Pro.BidSqlite.SqlWhere> wheres, System.Collections.Generic.List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, params Pro.BidSogou.Model.BidData.ColumnName.EReport[] columns) {
			// Unlike the string overload, the select list here comes from column enum values run
			// through GetColumnString.
			Pro.BidSqlite.MySqlString sb = new Pro.BidSqlite.MySqlString();
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> lsParam = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			sb.Append("Select ");
			// Because columns is a params array, a call with no column arguments passes an empty
			// array and lands here. Each listed column is bracketed with a leading space.
			if (columns == null || columns.Length == 0) sb.Append(" * ");
			else {
				foreach (Pro.BidSogou.Model.BidData.ColumnName.EReport c in columns)
					sb.Append(" [" + Pro.BidSogou.Model.BidData.MReport.GetColumnString(c) + "],");
				// Removes the trailing comma after the last bracketed column, as in getColumnsStr.
				sb.RemoveLast(",");
			}
			sb.Append(" From Report Where ");
			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref sb, ref lsParam);
			sb.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			sb.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			sb.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));
			return new Pro.BidSqlite.ICommand() {
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = lsParam.ToArray()
			};
		}

		/// <summary>
		/// 获取model的List集合
		/// </summary>
		/// <param name="columns">设置从数据库中查询的列,不设置或设置为空检索所有列</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Collections.Generic.List<Pro.BidSogou.Model.BidData.MReport> GetList(System.Data.Common.DbConnection connection,System.Collections.Generic.List<Pro.BidSqlite.SqlWhere> wheres, System.Collections.Generic.List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, params Pro.BidSogou.Model.BidData.ColumnName.EReport[] columns) {
			// Builds the same SELECT as the enum overload above, but uses getColumnsStr for the
			// column list, then executes it and maps each row to a model.
			Pro.BidSqlite.MySqlString sb = new Pro.BidSqlite.MySqlString();
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> lsParam = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			sb.Append("Select ");
			getColumnsStr(columns, sb);
			sb.Append(" From Report Where ");
			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref sb, ref lsParam);
			sb.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			sb.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			sb.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));

			// Maps every enum value to whether the reader below should fetch that column. With no
			// columns requested every entry is true. Otherwise all start false and only the
			// requested ones become true; for {AccountID}, only AccountID is read. This map must
			// follow the select list, because the reader is indexed by column name.
			System.Collections.Generic.Dictionary<Pro.BidSogou.Model.BidData.ColumnName.EReport, bool> dicBools = new System.Collections.Generic.Dictionary<Pro.BidSogou.Model.BidData.ColumnName.EReport, bool>();
			foreach (Pro.BidSogou.Model.BidData.ColumnName.EReport r in System.Enum.GetValues(typeof(Pro.BidSogou.Model.BidData.ColumnName.EReport))) dicBools[r] = (columns == null || columns.Length == 0);
			// Checked again because a caller can pass null explicitly for the params array, and
			// the loop would otherwise throw.
			if (columns != null) {
				foreach (Pro.BidSogou.Model.BidData.ColumnName.EReport c in columns) dicBools[c] = true;
			}

			System.Collections.Generic.List<Pro.BidSogou.Model.BidData.MReport> list = new System.Collections.Generic.List<Pro.BidSogou.Model.BidData.MReport>();
			// The base helper is given the command and a callback that consumes the reader. The
			// list is filled inside the callback and returned once GetDataReader returns.
			base.GetDataReader(connection, new Pro.BidSqlite.ICommand() {
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = lsParam.ToArray()
			}, (System.Data.Common.DbDataReader reader) => {
				// One new model per row. A DBNull value skips that field's setter, so the field
				// keeps whatever the new model starts with.
				while (reader.Read()) {
					Pro.BidSogou.Model.BidData.MReport model = new Pro.BidSogou.Model.BidData.MReport();
					object obj = null;
					// Reportuuid is unboxed as string, so a non-text value in that column throws
					// InvalidCastException.
					if (dicBools[Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid]) {
						obj = reader[Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.Reportuuid)];
						if (obj != System.DBNull.Value) model.SetReportuuid((string)obj);
					}
					if (dicBools[Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID]) {
						obj = reader[Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.AccountID)];
						// Unboxing casts need the exact stored type, so this column must come back
						// as long. A value read as another type, even a boxed int, throws
						// InvalidCastException.
						if (obj != System.DBNull.Value) model.SetAccountID((long)obj);
					}
					if (dicBools[Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType]) {
						obj = reader[Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.ReportType)];
						// ReportType is unboxed as long, with the same exact-type rule as
						// AccountID.
						if (obj != System.DBNull.Value) model.SetReportType((long)obj);
					}
					if (dicBools[Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate]) {
						obj = reader[Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.StartDate)];
						// Date columns are unboxed as DateTime. If the reader returns the value as
						// a string or number instead, the cast throws.
						if (obj != System.DBNull.Value) model.SetStartDate((System.DateTime)obj);
					}
					if (dicBools[Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData]) {
						obj = reader[Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.EndData)];
						// EndData follows the same DateTime unboxing rule as StartDate.
						if (obj != System.DBNull.Value) model.SetEndData((System.DateTime)obj);
					}
					if (dicBools[Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime]) {
						obj = reader[Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.UpdateTime)];
						// UpdateTime is read with the same DateTime rule, and only when it was
						// selected.
						if (obj != System.DBNull.Value) model.SetUpdateTime((System.DateTime)obj);
					}
					if (dicBools[Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime]) {
						obj = reader[Pro.BidSogou.Model.BidData.MReport.GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EReport.CreateTime)];
						// CreateTime is the last mapped column. Columns in the result that are not
						// in this list are ignored.
						if (obj != System.DBNull.Value) model.SetCreateTime((System.DateTime)obj);
					}
					// The model is added even if every selected field was DBNull.
					list.Add(model);
				}
			});
			return list;
		}



		/// <summary>
		/// 执行ExecuteScalar
		/// </summary>
		/// <param name="sarchvalue">类似 Count(User) as UserIDS　作用相当在sql脚本中 select Count(User) as UserIDS from User where User</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object ExecuteScalar(System.Data.Common.DbConnection connection, System.Collections.Generic.List<Pro.BidSqlite.SqlWhere> wheres, System.Collections.Generic.List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, string sarchvalue) {
			// Builds the same text as the string overload of GetSelectCommand but executes it at
			// once. For example, sarchvalue "Max(UpdateTime)" gives Select Max(UpdateTime) From
			// Report Where followed by the conditions, group, sort and limit.
			Pro.BidSqlite.MySqlString sb = new Pro.BidSqlite.MySqlString();
			System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter> lsParam = new System.Collections.Generic.List<System.Data.SQLite.SQLiteParameter>();
			sb.Append("Select ");
			sb.Append(sarchvalue);
			sb.Append(" From Report Where ");
			// Conditions and their parameters are gathered before group, sort and limit, so the
			// parameter list is complete when the command is built below.
			Pro.BidSqlite.MySQLTools.GetWhere(wheres, ref sb, ref lsParam);
			sb.Append(Pro.BidSqlite.MySQLTools.GroupToString(group));
			sb.Append(Pro.BidSqlite.MySQLTools.SortToString(sorts));
			sb.Append(Pro.BidSqlite.MySQLTools.LimitToString(limit));
			// Returns whatever object the base ExecuteScalar yields. Its type depends on the
			// expression in sarchvalue, so callers must convert it themselves.
			return base.ExecuteScalar(connection, new Pro.BidSqlite.ICommand() {
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = lsParam.ToArray()
			});
		}
	}

}
