/*
 * Builds parameterised SQLite commands for the KeyWordPrice table from MNotBidKeywordPrice models,
 * and runs two read queries itself. The insert, update, delete and select builders only assemble
 * an ICommand holding the caller's connection, the SQL text and the parameter array, and leave
 * running it to the caller. GetList and ExecuteScalar build their SELECT the same way and pass it
 * to the GetDataReader or ExecuteScalar inherited from DBSqliteManager. Most column names come
 * from MNotBidKeywordPriceBase.GetColumnString for an ENotBidKeywordPrice value, and conditions
 * with their parameters are added by MySQLTools.GetWhere. Each select reads the table as alias ki
 * and appends conditions, grouping, sorting and limit in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidData;
using System.Data.SQLite;
using System.Data.Common;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// 表NotBidKeywordPrice的数据访问对象基类。
    /// </summary>
    public class DNotBidKeywordPriceBase : DBSqliteManager
    {
        #region 获 取 ColumnsStr StringBuilder

        /// <summary>
        /// 获取StringBuilder
        /// </summary>
        /// <param name="columns">查询的字段</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void getColumnsStr(ENotBidKeywordPrice[] columns, MySqlString sb)
        {
            // With no columns given, every column of the table alias ki is selected.
            if (columns == null || columns.Length == 0) sb.Append("ki.*");
            else
            {
                // Here the name is the enum value's ToString(), not GetColumnString, and it has no
                // ki. prefix, unlike the column-list overload of GetSelectCommand; for {KPrice,
                // Device} this writes "KPrice,Device,".
                foreach (ENotBidKeywordPrice column in columns) sb.Append("" + column.ToString() + ",");
                // The loop leaves a comma after every column, the last one included, so
                // RemoveLast(",") follows it; for {KPrice, Device} the text then ends
                // "KPrice,Device".
                sb.RemoveLast(",");
            }
        }

		#endregion

        #region 业 务 无 关  抽 象 增 删 改 查

		#region 新 增

		/// <summary>
		/// 获取新增命令Command
		/// </summary>
		/// <param name="model">MNotBidKeywordPrice</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertCommand(DbConnection connection, MNotBidKeywordPrice model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

			// The column list and the VALUES list name the same eight columns in the same order,
			// with each value as the placeholder @ plus that column's name; a column added to one
			// list must be added to the other at the same position.
			sql = "INSERT INTO KeyWordPrice ("
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KeyWordID) + ","
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Device) + ","
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.PType) + ","
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KPrice) + ","
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KStopPrice) + ","
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Descript) + ","
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.CreateTime) + ","
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.UpdateTime) + ")"
				 + " VALUES (@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KeyWordID) + ",@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Device) + ",@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.PType) + ",@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KPrice) + ",@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KStopPrice) + ",@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Descript) + ",@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.CreateTime) + ",@"
				 + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.UpdateTime) + ")";

// Parameter names are the bare column names without the @. Every column is bound whatever the
// model's Is* flags say, so an insert always writes all eight values, KeyWordID included.
paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KeyWordID), Value = model.KeyWordID });
				// Device is stored as the integer value of its enum.
				paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Device), Value = (int)model.Device });
				paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.PType), Value = model.PType });
				paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KPrice), Value = model.KPrice });
				paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KStopPrice), Value = model.KStopPrice });
				paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Descript), Value = model.Descript });
				paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.CreateTime), Value = model.CreateTime });
				paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.UpdateTime), Value = model.UpdateTime });
// The command is only built here; nothing runs against the connection.
return new ICommand() { Connection = connection, SqlText = sql, Parameters = paramList.ToArray() };
        }

		#endregion

		#region 修 改

        /// <summary>
        /// 获取修改Command
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MNotBidKeywordPrice model, List<SqlWhere> wheres)
        {
            // Only columns whose Is* flag is set on the model go into the SET list, so a partial
            // update leaves the other columns as they are; KeyWordID is never in the SET list.
            MySqlString sql = new MySqlString(2048) ;
            // Records whether at least one column was added to SET, which decides below whether a
            // real UPDATE is returned.
            bool flag = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            sql.Append("UPDATE KeyWordPrice SET ");
			// Each block below appends "Column=@Column," and binds the matching model value under
			// the same name, so SQL text and parameters stay paired.
			if (model.IsDevice)
            {
                flag = true;
                sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Device) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Device) + ",");
                paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Device), Value = (int)model.Device });
            }

			if (model.IsPType)
            {
                flag = true;
                sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.PType) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.PType) + ",");
                paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.PType), Value = model.PType });
            }

			if (model.IsKPrice)
            {
                flag = true;
                sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KPrice) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KPrice) + ",");
                paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KPrice), Value = model.KPrice });
            }

			if (model.IsKStopPrice)
            {
                flag = true;
                sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KStopPrice) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KStopPrice) + ",");
                paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KStopPrice), Value = model.KStopPrice });
            }

			if (model.IsDescript)
            {
                flag = true;
                sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Descript) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Descript) + ",");
                paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Descript), Value = model.Descript });
            }

			if (model.IsCreateTime)
            {
                flag = true;
                sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.CreateTime) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.CreateTime) + ",");
                paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.CreateTime), Value = model.CreateTime });
            }

			if (model.IsUpdateTime)
            {
                flag = true;
                sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.UpdateTime) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.UpdateTime) + ",");
                paramList.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.UpdateTime), Value = model.UpdateTime });
            }

            // Drops the comma after the last SET entry, for example "SET
            // KPrice=@KPrice,Descript=@Descript," becomes "SET KPrice=@KPrice,Descript=@Descript".
            sql.RemoveLast(",");
            sql.Append(" WHERE ");

            // With no flagged column the text built so far is discarded.
            if (!flag)
            {
                // The returned SQL is only an SQL comment and carries no Parameters, so running it
                // changes no row.
                return new ICommand() { Connection = connection, SqlText = "/*该对象无属性需要修改*/" };
            }
            else
            {
                // A null condition list makes the update target the model's own row, matching on
                // KeyWordID with the model's KeyWordID value.
                if (wheres == null)
                {
                    sql.Append("");
                    sql.Append("" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KeyWordID) + "=" + "@" + MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KeyWordID) + "");
                    paramList.Add(new SQLiteParameter() { ParameterName = ENotBidKeywordPrice.KeyWordID.ToString(), Value = model.KeyWordID });
                }
                else
                {
                    // A non-null list supplies the condition instead, and KeyWordID from the model
                    // is not used.
                    MySQLTools.GetWhere(wheres, ref sql, ref paramList);
                }

                return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = paramList.ToArray() };
            }
        }

		#endregion

		#region 删 除

		/// <summary>
		/// 获取删除Command
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Unlike the update builder, there is no fallback when wheres is null: the condition
            // comes only from what GetWhere appends.
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            sql.Append("DELETE FROM KeyWordPrice WHERE ");

            // GetWhere appends the condition text and adds its parameters to paramList through the
            // ref arguments, so both must be read after this call.
            MySQLTools.GetWhere(wheres,ref sql,ref paramList);

            return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = paramList.ToArray() };
        }

		#endregion

		#region 查 询

		/// <summary>
		/// 获取查询Command
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

			// The column text is placed into the SQL as given, so the caller writes the whole
			// select list, for example "ki.*" or "COUNT(*)".
			sql.Append("SELECT " + column + " FROM KeyWordPrice AS ki");
            
            // Condition parameters go into paramList, which is turned into the command's
            // Parameters at the end.
            MySQLTools.GetWhere(wheres, ref sql, ref paramList);

            // Group, sort and limit are appended in this order after the conditions.
            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// Same query shape as the overload above, but the select list is built from enum values,
        /// each turned into "ki." plus its GetColumnString name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ENotBidKeywordPrice[] columns)
        {
            MySqlString sql = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();

            sql.Append("SELECT ");
            // An empty or null column set selects every column, matching getColumnsStr.
            if (columns == null || columns.Length == 0) sql.Append("ki.*");
            else
            {
                // For {KPrice, Device} this writes "ki.KPrice,ki.Device," and RemoveLast then
                // drops the final comma.
                foreach (ENotBidKeywordPrice column in columns) sql.Append("ki." + MNotBidKeywordPriceBase.GetColumnString(column) + ",");
                sql.RemoveLast(",");
            }
            sql.Append(" FROM KeyWordPrice AS ki");
            
            MySQLTools.GetWhere(wheres, ref sql, ref paramList);

            sql.Append(MySQLTools.GroupToString(group));
            sql.Append(MySQLTools.SortToString(sorts));
            sql.Append(MySQLTools.LimitToString(limit));

            return new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = paramList.ToArray() };
        }

		/// <summary>
		/// 多条件查询
		/// </summary>
		///<param name="wheres">Where条件</param>
		///<param name="sorts">排序</param>
		///<param name="group">分组</param>
		///<param name="limit">分页</param>
		///<param name="columns">要查询的列</param>
		/// <returns>MNotBidKeywordPrice的集合</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<MNotBidKeywordPrice> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ENotBidKeywordPrice[] columns)
        {
			// Runs the query and maps each result row to an MNotBidKeywordPrice, reading only the
			// columns that were selected.
			MySqlString sql = new MySqlString();
			List<SQLiteParameter> paramList = new List<SQLiteParameter>();

			sql.Append("SELECT ");
			// The select list comes from getColumnsStr, so the names read from the reader below
			// must match what it writes.
			this.getColumnsStr(columns, sql);
			sql.Append(" FROM KeyWordPrice AS ki");

			MySQLTools.GetWhere(wheres, ref sql, ref paramList);

			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));

            // Maps every enum value to whether its column is read from each row, so the reader is
            // never asked for a column the SELECT left out.
            var DicBools = new Dictionary<ENotBidKeywordPrice, bool>();
            // Every entry starts true when no columns were given, because the query then selects
            // ki.*, and false otherwise; for columns = {KPrice} only KPrice ends up true.
            foreach (ENotBidKeywordPrice column in System.Enum.GetValues(typeof(ENotBidKeywordPrice))) DicBools[column] = columns == null || columns.Length == 0;
            if (columns != null)
            {
                // Listed columns are switched on; a column listed twice just sets the same entry
                // twice.
                foreach (ENotBidKeywordPrice column in columns) DicBools[column] = true;
            }

            List<MNotBidKeywordPrice> list = new List<MNotBidKeywordPrice>();
			// GetDataReader is given the command and a callback that receives the reader; the
			// callback fills the captured list, so the list is complete once this call returns.
			base.GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = paramList.ToArray() }, delegate(DbDataReader reader)
			{
				// Each row becomes one new model, added in the order the reader returns rows.
				while (reader.Read())
				{
					MNotBidKeywordPrice info = new MNotBidKeywordPrice();
					object value = null;

					// A DBNull value skips the setter, leaving that property at the model's
					// default. The casts unbox, so the reader must return exactly long, int,
					// double, string or DateTime as written; a boxed value of another type throws
					// InvalidCastException.
					if (DicBools[ENotBidKeywordPrice.KeyWordID]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KeyWordID)]; if (value != DBNull.Value) info.SetKeyWordID((long)value); }
					// Device goes the other way from the insert: the stored value is cast back to
					// the EDeviceType enum.
					if (DicBools[ENotBidKeywordPrice.Device]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Device)]; if (value != DBNull.Value) info.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)value); }
					if (DicBools[ENotBidKeywordPrice.PType]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.PType)]; if (value != DBNull.Value) info.SetPType((int)value); }
					if (DicBools[ENotBidKeywordPrice.KPrice]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KPrice)]; if (value != DBNull.Value) info.SetKPrice((double)value); }
					if (DicBools[ENotBidKeywordPrice.KStopPrice]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.KStopPrice)]; if (value != DBNull.Value) info.SetKStopPrice((double)value); }
					if (DicBools[ENotBidKeywordPrice.Descript]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.Descript)]; if (value != DBNull.Value) info.SetDescript((string)value); }
					if (DicBools[ENotBidKeywordPrice.CreateTime]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.CreateTime)]; if (value != DBNull.Value) info.SetCreateTime((DateTime)value); }
					if (DicBools[ENotBidKeywordPrice.UpdateTime]) { value = reader[MNotBidKeywordPriceBase.GetColumnString(ENotBidKeywordPrice.UpdateTime)]; if (value != DBNull.Value) info.SetUpdateTime((DateTime)value); }

					// Properties whose column was not selected are never set on the model.
					list.Add(info);
				}
			});
			// An empty result gives an empty list, not null.
			return list;
		}

		/// <summary>
		/// Runs a single-value query whose select expression is given by sarchvalue, such as
		/// "COUNT(*)", with the same conditions, grouping, sorting and limit handling as the other
		/// selects.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit,string sarchvalue)
		{
			MySqlString sql = new MySqlString();
			List<SQLiteParameter> paramList = new List<SQLiteParameter>();

			sql.Append("SELECT ");
			// sarchvalue goes into the SQL as written, not as a parameter.
			sql.Append(sarchvalue);
			sql.Append(" FROM KeyWordPrice AS ki");

			MySQLTools.GetWhere(wheres, ref sql, ref paramList);

			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));

			// The inherited ExecuteScalar runs the command and its result is returned as it is, an
			// untyped object the caller must cast.
			return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = sql.ToString(), Parameters = paramList.ToArray() });
		}

		#endregion

		#endregion

    }
}
