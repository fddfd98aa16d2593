/*
 * Builds SQLite commands for the NotBidKeywordPrice table and runs some of them: insert, partial
 * update, delete, select, row-list reading and single-value queries. Each method starts a SQL text
 * buffer and a parameter list and writes the statement head with the table name. For filtered
 * statements it then hands the where list to MySQLTools.GetWhere, which receives both by ref to
 * add condition text and parameters, and after that group, sort and limit text. The Get...Command
 * methods only wrap the text, parameters and the caller's connection in an ICommand and return it.
 * GetList and ExecuteScalar execute their statement through the DBSqliteManager base class.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;


namespace Pro.BidShenma.Dal.BidData
{
    using Pro.BidShenma.Model.BidData;
    using Pro.BidSqlite;

    ///<Summary>
    ///CREATE TABLE "NotBidKeywordPrice" (  --账户不出价关键词出价
    ///	"KeyWordID" integer NOT NULL,  --关键词ID
    ///	"Device" INTEGER NOT NULL,  --移动设备
    ///	"PType" INTEGER DEFAULT -1,  --推广类型1 是 -1 不是
    ///	"KPrice" REAL DEFAULT 0,  --关键词出价
    ///	"KStopPrice" REAL DEFAULT 0,  --暂停关键词阀值
    ///	"Descript" TEXT,  --注意信息
    ///	"CreateTime" TEXT DEFAULT (datetime(CURRENT_TIMESTAMP,'localtime')),  --创建时间
    ///	"UpdateTime" TEXT DEFAULT (datetime(CURRENT_TIMESTAMP,'localtime')),  --修改时间
    ///	constraint "sqlite_autoindex_NotBidKeywordPrice_1" unique ("KeyWordID", "Device")
    ///);
    ///账户不出价关键词出价(data/DNotBidKeywordPriceBase.cs)
    ///</Summary>
    public class DNotBidKeywordPriceBase : DBSqliteManager
    {
        #region GetColumnsStr

        /// <summary>
        /// sql语句查询列
        /// </summary>
        /// <param name="columns">查询的列</param>
        /// <param name="sb">查询列子句</param>
        protected void getColumnsStr(ColumnName.ENotBidKeywordPrice[] columns, MySqlString sb)
        {
            // A null or empty column array falls back to selecting every column, so callers can
            // pass nothing to get whole rows.
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                // Column names here come from the enum member's ToString, not from
                // GetColumnString, and each is backquoted and followed by a comma; for {KPrice,
                // Descript} the text is " `KPrice`, `Descript`," before the trailing comma is
                // handled.
                foreach (var name in columns)
                    sb.Append(" `" + name.ToString() + "`,");

                // Only the last comma written by the loop is trailing, and RemoveLast is given ","
                // after the loop to deal with it.
                sb.RemoveLast(",");
            }
        }
        #endregion

        #region Insert 插入

        /// <summary>
        /// 插入时获取实体数据初始化插入命令
        /// </summary>
        /// <param name="connection">指定连接</param>
        /// <param name="model">实体</param>
        public virtual ICommand GetInsertCommand(System.Data.Common.DbConnection connection, MNotBidKeywordPrice model)
        {
            // Inserts a single row and writes all eight columns every time, whatever the model's
            // change flags say. Because CreateTime and UpdateTime are supplied explicitly, the
            // column defaults shown in the summary's schema are not applied.
            string sql = string.Empty;
            // 实例化插入的参数
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Each value placeholder is "@" plus the same column string used in the column list,
            // so every name in the values clause must match a ParameterName added below.
            sql = @"insert into NotBidKeywordPrice(`" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KeyWordID) + "`, `"
                + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Device) + "`, `"
                + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.PType) + "`, `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KPrice) + "`, `"
                + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KStopPrice) + "`, `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Descript) + "`, `"
                + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.CreateTime) + "`, `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.UpdateTime) + "`)"
                + " values(@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KeyWordID) + ", @" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Device)
                + ", @" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.PType) + ", @" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KPrice) + ", @" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KStopPrice)
                + ", @" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Descript) + ", @" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.CreateTime)
                + ", @" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.UpdateTime) + ")";
            // Parameters are added in the same order as the column list; the ParameterName strings
            // come from GetColumnString without the "@" prefix used in the SQL text.
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KeyWordID), Value = model.KeyWordID });
            // Device is an enum on the model and is stored as its integer value; GetList casts the
            // stored value back to EDeviceType when reading.
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Device), Value = (int)model.Device });
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.PType), Value = model.PType });
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KPrice), Value = model.KPrice });
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KStopPrice), Value = model.KStopPrice });
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Descript), Value = model.Descript });
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.CreateTime), Value = model.CreateTime });
            parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.UpdateTime), Value = model.UpdateTime });

            // The command is only built here, not executed, so the caller decides when to run it
            // and on which open connection.
            var cmd = new ICommand() { Connection = connection, SqlText = sql };
            cmd.Parameters = parameters.ToArray();
            return (cmd);
        }
        #endregion

        #region Update 更新
        /// <summary>
        /// 获取在更新时指定实体的命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="model">实体类</param>
        /// <param name="wheres">查询筛选</param>
        public virtual ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MNotBidKeywordPrice model
            , List<SqlWhere> wheres)
        {
            // Builds a partial update. Only columns whose Is... flag is true on the model go into
            // the SET list, so unchanged fields keep their stored values. KeyWordID is never in
            // the SET list.
            MySqlString sb = new MySqlString(2048);
            // Records whether any Is... flag was set; with none set there is nothing to update and
            // a different command is returned below.
            bool hasAnyChanges = false;
            // 实例化参数
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sb.Append("update [NotBidKeywordPrice] set ");
            // Each flagged column appends " `Col`=@Col," and a matching parameter. With only
            // IsKPrice and IsDescript set, the text becomes "update [NotBidKeywordPrice] set
            // `KPrice`=@KPrice, `Descript`=@Descript," before the trailing comma is handled.
            if (model.IsDevice)
            {
                hasAnyChanges = true;
                sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Device) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Device) + ",");
                parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Device), Value = (int)model.Device });
            }
            if (model.IsPType)
            {
                hasAnyChanges = true;
                sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.PType) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.PType) + ",");
                parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.PType), Value = model.PType });
            }
            if (model.IsKPrice)
            {
                hasAnyChanges = true;
                sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KPrice) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KPrice) + ",");
                parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KPrice), Value = model.KPrice });
            }
            if (model.IsKStopPrice)
            {
                hasAnyChanges = true;
                sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KStopPrice) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KStopPrice) + ",");
                parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KStopPrice), Value = model.KStopPrice });
            }
            if (model.IsDescript)
            {
                hasAnyChanges = true;
                sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Descript) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Descript) + ",");
                parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Descript), Value = model.Descript });
            }
            if (model.IsCreateTime)
            {
                hasAnyChanges = true;
                sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.CreateTime) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.CreateTime) + ",");
                parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.CreateTime), Value = model.CreateTime });
            }
            if (model.IsUpdateTime)
            {
                hasAnyChanges = true;
                sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.UpdateTime) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.UpdateTime) + ",");
                parameters.Add(new SQLiteParameter() { ParameterName = MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.UpdateTime), Value = model.UpdateTime });
            }

            // The trailing comma comes from the last assignment, and " where " is appended right
            // after it, so the condition text must follow directly.
            sb.RemoveLast(",");
            sb.Append(" where ");
            // With no flagged column the SET clause is empty, so the text built so far is dropped
            // and a count query with no parameters is returned in its place.
            if (!hasAnyChanges)
            {
                return new ICommand() { Connection = connection, SqlText = "select count(1) from dbo.NotBidKeywordPrice" };
            }
            else
            {
                // A null where list makes the method filter by the model's own KeyWordID.
                // KeyWordID is the first column of the unique (KeyWordID, Device) pair in the
                // summary's schema.
                if (wheres == null)
                {
                    sb.Append(@" `KeyWordID`=@KeyWordID");
                    sb.Append("" + " `" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KeyWordID) + "`=@" + MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KeyWordID));
                    // This parameter is named by the enum member's ToString, whereas the other
                    // parameters here use GetColumnString.
                    parameters.Add(new SQLiteParameter() { ParameterName = ColumnName.ENotBidKeywordPrice.KeyWordID.ToString(), Value = model.KeyWordID });
                }
                else
                {
                    // A caller-supplied where list replaces the KeyWordID filter entirely; its
                    // parameters are appended to the same list as the SET parameters, so their
                    // names must not clash with column parameter names such as KPrice.
                    MySQLTools.GetWhere(wheres, ref sb, ref parameters);
                }

                // Like the other builders, this returns an unexecuted command; the caller runs it.
                var cmd = new ICommand() { Connection = connection, SqlText = sb.ToString() };
                cmd.Parameters = parameters.ToArray();
                return (cmd);
            }
        }
        #endregion

        #region Delete 删除
        /// <summary>
        /// 获取删除的命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询过滤</param>
        public virtual ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            // Builds a delete whose rows are chosen only by the where list; the method adds no key
            // filter of its own.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sb.Append(@"delete from [NotBidKeywordPrice] where ");

            // GetWhere receives the buffer and parameter list by ref and appends its condition
            // text right after " where ".
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);

            var cmd = new ICommand() { Connection = connection, SqlText = sb.ToString() };
            cmd.Parameters = parameters.ToArray();
            return (cmd);
        }
        #endregion

        #region GetList 列表
        /// <summary>
        /// 获取检索指定查询列的命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询过滤</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="column">查询的列</param>
        public virtual ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // The column argument is placed verbatim between select and from, so it can be a
            // column list, "*" or an expression such as count(1). It is not bound as a parameter.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sb.Append(@"select "
                + column
                + @" from [NotBidKeywordPrice] where ");
            // Conditions are written right after " where ", and their parameter values are
            // collected into the same list that becomes the command's Parameters.
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            // Group, sort and limit text are appended in this order after the conditions.
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));

            var cmd = new ICommand() { Connection = connection, SqlText = sb.ToString() };
            cmd.Parameters = parameters.ToArray();
            return (cmd);
        }

        /// <summary>
        /// 获取执行查询的列值的命令
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询过滤</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="columns">查询的列</param>
        public virtual ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ENotBidKeywordPrice[] columns)
        {
            // Typed variant of the select builder: columns are given as enum members and each is
            // mapped through GetColumnString, backquoted and comma-separated.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sb.Append(@"select ");
            // No columns, or a null array, selects " * ", which returns every column.
            if (columns == null || columns.Length == 0)
                sb.Append(@" * ");
            else
            {
                foreach (var name in columns)
                    sb.Append(" `" + MNotBidKeywordPriceBase.GetColumnString(name) + "`,");

                // The loop leaves a trailing comma after the last column, and RemoveLast is given
                // "," here to deal with it before " from " is appended.
                sb.RemoveLast(",");
            }
            sb.Append(@" from [NotBidKeywordPrice] where ");
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));

            var cmd = new ICommand() { Connection = connection, SqlText = sb.ToString() };
            cmd.Parameters = parameters.ToArray();
            return (cmd);
        }

        /// <summary>
        /// 指定列集合返回查询列表
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询过滤</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="columns">查询的列</param>
        public List<MNotBidKeywordPrice> GetList(System.Data.Common.DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.ENotBidKeywordPrice[] columns)
        {
            // Builds the same kind of select as GetSelectCommand, then runs it and maps every row
            // into an MNotBidKeywordPrice. Only the requested columns are read from each row.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sb.Append(@"select ");
            // getColumnsStr writes "*" or the backquoted enum names; DicBools below must agree
            // with this column list.
            getColumnsStr(columns, sb);
            sb.Append(@" from [NotBidKeywordPrice] where ");
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));

            // DicBools records, for every column, whether it appears in the result set. The reader
            // is only indexed for columns marked true, since indexing by a name that is not in the
            // result set would fail.
            Dictionary<ColumnName.ENotBidKeywordPrice, bool> DicBools = new Dictionary<ColumnName.ENotBidKeywordPrice, bool>();
            // Every enum member gets an entry, so later lookups never miss a key. Each entry
            // starts true when no columns were requested (select *) and false otherwise. For
            // columns {KPrice, Descript} only those two end up true after the loop below.
            foreach (ColumnName.ENotBidKeywordPrice c in Enum.GetValues(typeof(ColumnName.ENotBidKeywordPrice)))
                DicBools[c] = columns == null || columns.Length == 0 ? true : false;
            // This null check is needed because a foreach over a null array would throw. An empty
            // array skips the loop and leaves every entry true from the line above.
            if (columns != null)
            {
                foreach (ColumnName.ENotBidKeywordPrice c in columns)
                    DicBools[c] = true;
            }

            // The list is filled inside the reader callback and returned after GetDataReader
            // returns. It holds whatever rows the callback added.
            List<MNotBidKeywordPrice> list = new List<MNotBidKeywordPrice>();
            // GetDataReader comes from DBSqliteManager and is given the built command plus a
            // callback that receives the reader.
            GetDataReader(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parameters.ToArray()
            }
                        , reader =>
                        {
                            // Each Read advances one row, and one model is created per row in
                            // result order.
                            while (reader.Read())
                            {
                                MNotBidKeywordPrice resModel = new MNotBidKeywordPrice();
                                // Holds the raw value of the current column. A DBNull value leaves
                                // the model's setter uncalled, so that field keeps its default.
                                Object objVal = null;
                                // Each block reads its column by the GetColumnString name and
                                // casts the object to the model's type through the matching Set...
                                // method.
                                if (DicBools[ColumnName.ENotBidKeywordPrice.KeyWordID])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KeyWordID)];
                                    if (objVal != DBNull.Value)
                                        resModel.SetKeyWordID((long)objVal);
                                }
                                if (DicBools[ColumnName.ENotBidKeywordPrice.Device])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Device)];
                                    // The stored integer is cast back to the EDeviceType enum, the
                                    // reverse of the (int) cast used when writing.
                                    if (objVal != DBNull.Value)
                                        resModel.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)objVal);
                                }
                                if (DicBools[ColumnName.ENotBidKeywordPrice.PType])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.PType)];
                                    if (objVal != DBNull.Value)
                                        resModel.SetPType((int)objVal);
                                }
                                if (DicBools[ColumnName.ENotBidKeywordPrice.KPrice])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KPrice)];
                                    if (objVal != DBNull.Value)
                                        resModel.SetKPrice((double)objVal);
                                }
                                if (DicBools[ColumnName.ENotBidKeywordPrice.KStopPrice])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.KStopPrice)];
                                    if (objVal != DBNull.Value)
                                        resModel.SetKStopPrice((double)objVal);
                                }
                                if (DicBools[ColumnName.ENotBidKeywordPrice.Descript])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.Descript)];
                                    if (objVal != DBNull.Value)
                                        resModel.SetDescript((string)objVal);
                                }
                                if (DicBools[ColumnName.ENotBidKeywordPrice.CreateTime])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.CreateTime)];
                                    if (objVal != DBNull.Value)
                                        resModel.SetCreateTime((DateTime)objVal);
                                }
                                if (DicBools[ColumnName.ENotBidKeywordPrice.UpdateTime])
                                {
                                    objVal = reader[MNotBidKeywordPriceBase.GetColumnString(ColumnName.ENotBidKeywordPrice.UpdateTime)];
                                    if (objVal != DBNull.Value)
                                        resModel.SetUpdateTime((DateTime)objVal);
                                }
                                // A model is added even when every selected column was null; it
                                // then carries only default field values.
                                list.Add(resModel);
                            }
                        });

            // When the query returns no rows, the list is returned empty rather than null.
            return list;
        }
        #endregion

        /// <summary>
        /// 执行查询指定列
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">查询过滤</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="sarchvalue">要查询的列</param>
        public object ExecuteScalar(System.Data.Common.DbConnection connection, List<SqlWhere> wheres,
            List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // Returns the first value of the query's result, such as a count or a single column,
            // boxed as object.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sb.Append(@"select ");
            // sarchvalue is appended verbatim as the select expression, for example "count(1)" or
            // a column name; it is not parameterised.
            sb.Append(sarchvalue);
            sb.Append(@" from [NotBidKeywordPrice] where ");

            // Conditions follow the " where " already written, with group, sort and limit after
            // them in that order.
            MySQLTools.GetWhere(wheres, ref sb, ref parameters);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));

            // The command is run through the DBSqliteManager ExecuteScalar overload that takes a
            // connection and a command, and its result is returned unchanged.
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = parameters.ToArray() });
        }
    }
}
