/*
 * Builds SQLite statements for the [MobileSublink] table and maps its rows to MMobileSublink
 * models, taking column names from the ToString values of the EMobileSublink enum. The insert and
 * select builders return an ICommand holding the connection, the SQL text and the parameters, and
 * leave running it to the caller. GetList also runs its query through the inherited
 * GetSQLiteDataReader and turns each row into a model. MySQLTools supplies the where, group, sort
 * and limit clauses, and writes the where text into the shared builder and its values into the
 * parameter list. The update, delete, full-select and copy commands are handed to inherited
 * generic helpers along with the table name.
 */
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Every table column is written out by hand in the insert text, in the insert parameters and
    /// in GetList's row mapping. A column added to EMobileSublink and MMobileSublink therefore
    /// needs edits in all three places, while the select builders only use the enum values the
    /// caller passes.
    /// </summary>
    public class DMobileSublink : DParentInterface, IMobileSublink
    {

        /// <summary>
        /// Writes GetList's select list into sb. No columns gives the bare "*", and otherwise the
        /// names are joined by commas without a table prefix.
        /// </summary>
        private void getColumnsStr(EMobileSublink[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
            {
                // Null and an empty array are treated alike here. GetList's DicBools uses the same
                // rule to decide that every column may be read.
                sb.Append("*");
            }
            else
            {
                foreach (EMobileSublink item in columns)
                {
                    // For columns {PlanID, Status} the loop writes "PlanID,Status,", so a comma is
                    // always left after the last name.
                    sb.Append(item.ToString() + ",");
                }
                // RemoveLast is given the comma the loop leaves after the last name, so the list
                // can end directly before " FROM".
                sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// 获得该数据库对应对象表insert的command对象
        /// </summary>
        /// <param name="connection">数据连接对象</param>
        /// <param name="model">数据实体</param>
        /// <returns></returns>
        public ICommand GetInsertCommand(System.Data.Common.DbConnection connection, MMobileSublink model)
        {
            // The column list and the VALUES list below must name the same columns in the same
            // order, because each column takes the value at its position. Adding a column to one
            // list without the other breaks the statement.
            string cmdText = string.Empty;
            List<System.Data.SQLite.SQLiteParameter> parms = new List<System.Data.SQLite.SQLiteParameter>();
            // The table name is bracket-quoted, and the column names are the enum's ToString
            // values, so a renamed enum member renames the SQL column too.
            cmdText = "INSERT INTO [MobileSublink] ("
                        + EMobileSublink.PlanID.ToString() + ","
                        + EMobileSublink.GroupID.ToString() + ","
                        + EMobileSublink.Planuuid.ToString() + ","
                        + EMobileSublink.Groupuuid.ToString() + ","
                        + EMobileSublink.MobileSublinkuuid.ToString() + ","
                        + EMobileSublink.MobileSublinkID.ToString() + ","
                        + EMobileSublink.Pause.ToString() + ","
                        + EMobileSublink.Status.ToString() + ","
                        + EMobileSublink.Temp.ToString() + ","
                        + EMobileSublink.MobileDescriptionUrl4.ToString() + ","
                        + EMobileSublink.MobileDescriptionUrl3.ToString() + ","
                        + EMobileSublink.MobileDescriptionUrl2.ToString() + ","
                        + EMobileSublink.MobileDescriptionUrl1.ToString() + ","
                        + EMobileSublink.MobileDescription4.ToString() + ","
                        + EMobileSublink.MobileDescription3.ToString() + ","
                        + EMobileSublink.MobileDescription2.ToString() + ","
                        + EMobileSublink.MobileDescription1.ToString() + ","
                        + EMobileSublink.CreateDate.ToString() + ") "
                        + "VALUES "
                        + "(@" + EMobileSublink.PlanID.ToString() + ","
                        + "@" + EMobileSublink.GroupID.ToString() + ","
                        + "@" + EMobileSublink.Planuuid.ToString() + ","
                        + "@" + EMobileSublink.Groupuuid.ToString() + ","
                        + "@" + EMobileSublink.MobileSublinkuuid.ToString() + ","
                        + "@" + EMobileSublink.MobileSublinkID.ToString() + ","
                        + "@" + EMobileSublink.Pause.ToString() + ","
                        + "@" + EMobileSublink.Status.ToString() + ","
                        + "@" + EMobileSublink.Temp.ToString() + ","
                        + "@" + EMobileSublink.MobileDescriptionUrl4.ToString() + ","
                        + "@" + EMobileSublink.MobileDescriptionUrl3.ToString() + ","
                        + "@" + EMobileSublink.MobileDescriptionUrl2.ToString() + ","
                        + "@" + EMobileSublink.MobileDescriptionUrl1.ToString() + ","
                        + "@" + EMobileSublink.MobileDescription4.ToString() + ","
                        + "@" + EMobileSublink.MobileDescription3.ToString() + ","
                        + "@" + EMobileSublink.MobileDescription2.ToString() + ","
                        + "@" + EMobileSublink.MobileDescription1.ToString() + ","
                        + "@" + EMobileSublink.CreateDate.ToString() + ")";
                    // The parameters are added in a different order from the columns (uuid and ID
                    // first). Each one carries its column's name, and every @name placeholder
                    // needs a parameter with that name.
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileSublinkuuid.ToString(), Value = model.MobileSublinkuuid });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileSublinkID.ToString(), Value = model.MobileSublinkID });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.PlanID.ToString(), Value = model.PlanID });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.GroupID.ToString(), Value = model.GroupID });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.Planuuid.ToString(), Value = model.Planuuid });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.Groupuuid.ToString(), Value = model.Groupuuid });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.Pause.ToString(), Value = model.Pause });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.Status.ToString(), Value = model.Status });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.Temp.ToString(), Value = model.Temp });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescriptionUrl4.ToString(), Value = model.MobileDescriptionUrl4 });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescriptionUrl3.ToString(), Value = model.MobileDescriptionUrl3 });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescriptionUrl2.ToString(), Value = model.MobileDescriptionUrl2 });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescriptionUrl1.ToString(), Value = model.MobileDescriptionUrl1 });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescription4.ToString(), Value = model.MobileDescription4 });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescription3.ToString(), Value = model.MobileDescription3 });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescription2.ToString(), Value = model.MobileDescription2 });
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.MobileDescription1.ToString(), Value = model.MobileDescription1 });
                    // CreateDate is stored from the model as given; this method does not set it.
                    parms.Add(new System.Data.SQLite.SQLiteParameter() { ParameterName = EMobileSublink.CreateDate.ToString(), Value = model.CreateDate });
            // The command is only assembled here, and the caller runs it on the connection it was
            // given.
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = cmdText,
                Parameters = parms.ToArray()
            };
            return command;
        }

        /// <summary>
        /// 生成select对应的command对象
        /// </summary>
        /// <param name="connection">数据库连接对象</param>
        /// <param name="wheres">where条件集合</param>
        /// <param name="sorts">sort条件集合</param>
        /// <param name="group">group条件</param>
        /// <param name="limit">limit条件</param>
        /// <param name="column">方法：Sum Max Min</param>
        /// <returns></returns>
        public ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // Unlike the overload below, this one takes the select list as raw text. Its
            // documented use is an aggregate such as Sum, Max or Min.
            MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> parms = new List<System.Data.SQLite.SQLiteParameter>();
            // column is pasted into the SQL unchanged, so passing "SUM(Temp)" produces "SELECT
            // SUM(Temp) FROM [MobileSublink] " followed by the clauses.
            sb.Append("SELECT " + column + " FROM " + "[MobileSublink]" + " ");

            // GetWhere receives the builder and the parameter list by ref. It appends the where
            // text to sb and its values to parms, so both must be the same objects that later go
            // into the command.
            MySQLTools.GetWhere("MobileSublink", wheres, ref sb, ref parms);
            // The clauses are appended in group, sort, limit order; the SQL text follows that
            // order.
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString("MobileSublink", sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
            return command;
        }

        /// <summary>
        ///  生成select对应的command对象
        /// </summary>
        /// <param name="connection">数据库连接对象</param>
        /// <param name="wheres">where条件集合</param>
        /// <param name="sorts">sort条件集合</param>
        /// <param name="group">group条件</param>
        /// <param name="limit">limit条件</param>
        /// <param name="columns">字段集合</param>
        /// <returns></returns>
        public ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EMobileSublink[] columns)
        {
            MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> parms = new List<System.Data.SQLite.SQLiteParameter>();
            sb.Append("SELECT ");
            // With no columns, every column is selected as [MobileSublink].*, qualified by the
            // table name.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("[MobileSublink].*");
            }
            else
            {
                foreach (EMobileSublink item in columns)
                {
                    // Each name is prefixed with [MobileSublink]., so {PlanID, Status} becomes
                    // "[MobileSublink].PlanID,[MobileSublink].Status," before the trailing comma
                    // is dropped.
                    sb.Append("[MobileSublink]." + item.ToString() + ",");
                }
                sb.RemoveLast(",");
            }
            sb.Append(" FROM [MobileSublink] ");

            // Same clause order as the aggregate overload: where, then group, sort and limit.
            MySQLTools.GetWhere("MobileSublink", wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString("MobileSublink", sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
            return command;
        }

        /// <summary>
        /// 获得该数据库对应对象表List对象
        /// </summary>
        /// <param name="connection">数据连接对象</param>
        /// <param name="wheres">where条件集合</param>
        /// <param name="sorts">sort条件集合</param>
        /// <param name="group">group条件</param>
        /// <param name="limit">limit条件</param>
        /// <param name="columns">需要查询的列</param>
        /// <returns></returns>
        public List<MMobileSublink> GetList(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EMobileSublink[] columns)
        {
           // Unlike the select builders, GetList writes the column names without the table prefix
           // and calls the GetWhere overload that takes no table name.
           MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> parms = new List<System.Data.SQLite.SQLiteParameter>();
            sb.Append("SELECT ");
            getColumnsStr(columns, sb);
            sb.Append(" FROM [MobileSublink] ");

            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString("MobileSublink", sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // DicBools records, for every enum column, whether the result set will contain it. The
            // row mapping reads only the columns marked true, so it never asks the reader for a
            // column that was not selected.
            Dictionary<EMobileSublink, bool> DicBools = new Dictionary<EMobileSublink, bool>();
            foreach (var item in Enum.GetValues(typeof(EMobileSublink)))
            {
                // With no columns (null or empty), the query is SELECT *, so every entry starts
                // true. Otherwise every entry starts false until the loop below marks the
                // requested ones.
                DicBools[((EMobileSublink)item)] = (columns == null || columns.Length == 0);
            }
            // When columns is null, every entry is already true and there is nothing to mark.
            if (columns != null)
            {
                foreach(var item in columns)
                {
                    // For columns {PlanID, Status}, only those two entries become true, and every
                    // other model property keeps its default. A column named twice is simply set
                    // true again.
                    DicBools[item] = true;
                }
            }
            List<MMobileSublink> tempList = new List<MMobileSublink>();
            // The reader exists only inside this callback, so every row is copied into tempList
            // there. The list is returned after GetSQLiteDataReader comes back.
            GetSQLiteDataReader(new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            }, (System.Data.Common.DbDataReader reader) => {
                // Each call to Read moves to the next row. A query with no rows leaves tempList
                // empty, and an empty list is returned.
                while (reader.Read())
                {
                    // A new model is created for every row, and the model is added to the list
                    // even when every selected value is DBNull.
                    MMobileSublink model = new MMobileSublink();
                    // ojb holds each column's value in turn, and it is compared with DBNull.Value
                    // before any cast.
                    object ojb = null;
                    // Every column follows this pattern: it is read only if selected, and assigned
                    // only if not DBNull. A NULL in the database therefore leaves the property at
                    // the model's default rather than failing.
                    if (DicBools[EMobileSublink.MobileSublinkuuid])
                    {
                        ojb = reader[EMobileSublink.MobileSublinkuuid.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileSublinkuuid = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileSublinkID])
                    {
                        ojb = reader[EMobileSublink.MobileSublinkID.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // These are unboxing casts, so they succeed only when the reader
                            // returns exactly that boxed type. A long column that came back as
                            // another numeric type would throw InvalidCastException.
                            model.MobileSublinkID = ((long)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.PlanID])
                    {
                        ojb = reader[EMobileSublink.PlanID.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.PlanID = ((long)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.GroupID])
                    {
                        ojb = reader[EMobileSublink.GroupID.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.GroupID = ((long)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.Planuuid])
                    {
                        ojb = reader[EMobileSublink.Planuuid.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.Planuuid = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.Groupuuid])
                    {
                        ojb = reader[EMobileSublink.Groupuuid.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.Groupuuid = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.Pause])
                    {
                        ojb = reader[EMobileSublink.Pause.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // Pause is unboxed as Int16, so the reader must return it as a 16-bit
                            // value.
                            model.Pause = ((Int16)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.Status])
                    {
                        ojb = reader[EMobileSublink.Status.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.Status = ((Int16)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.Temp])
                    {
                        ojb = reader[EMobileSublink.Temp.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // Temp is unboxed as int (Int32), unlike the Int16 casts used for
                            // Pause and Status.
                            model.Temp = ((int)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescriptionUrl4])
                    {
                        ojb = reader[EMobileSublink.MobileDescriptionUrl4.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescriptionUrl4 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescriptionUrl3])
                    {
                        ojb = reader[EMobileSublink.MobileDescriptionUrl3.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescriptionUrl3 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescriptionUrl2])
                    {
                        ojb = reader[EMobileSublink.MobileDescriptionUrl2.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescriptionUrl2 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescriptionUrl1])
                    {
                        ojb = reader[EMobileSublink.MobileDescriptionUrl1.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescriptionUrl1 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescription4])
                    {
                        ojb = reader[EMobileSublink.MobileDescription4.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescription4 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescription3])
                    {
                        ojb = reader[EMobileSublink.MobileDescription3.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescription3 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescription2])
                    {
                        ojb = reader[EMobileSublink.MobileDescription2.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescription2 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.MobileDescription1])
                    {
                        ojb = reader[EMobileSublink.MobileDescription1.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            model.MobileDescription1 = ((string)ojb);
                        }
                    }
                    if (DicBools[EMobileSublink.CreateDate])
                    {
                        ojb = reader[EMobileSublink.CreateDate.ToString()];
                        if (ojb != DBNull.Value)
                        {
                            // CreateDate must come back from the reader as a boxed DateTime for
                            // this cast to succeed.
                            model.CreateDate = ((DateTime)ojb);
                        }
                    }
                    // The model is added only after every selected column has been copied into it.
                    tempList.Add(model);
                }
            });
            return tempList;
        }

        /// <summary>
        /// Updates the [MobileSublink] rows the wheres match with every column of the model.
        /// </summary>
        public ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MMobileSublink mbidding, List<SqlWhere> wheres)
        {
            // The enum type argument passes the column set to the inherited generic helper, which
            // builds the statement for the named table from the model and the wheres.
            return GetUpdateCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EMobileSublink>(connection, "MobileSublink", mbidding, wheres);
        }

        public ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            // The wheres alone decide which rows the inherited helper's command deletes from the
            // table.
            return GetDeleteCommand(connection, "MobileSublink", wheres);
        }

        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params Pro.GallaLor.DalModel.Baidu.ColumnName.EMobileSublink[] columns)
        {
            // Passes the table name and the caller's clauses and columns to the inherited
            // full-select builder.
            return GetSelectFullCommand(connection, "MobileSublink", wheres, sorts, group, limit, columns);
        }

        /// <summary>
        /// Copies the [MobileSublink] row suuid as row tuuid under the given parents.
        /// </summary>
        public ICommand GetInsertIntoSelectCommand(System.Data.Common.DbConnection connection, string planuuid, long planid, string groupuuid, long groupid, string suuid, string tuuid)
        {
            // The source row is found by suuid in the MobileSublinkuuid column, and the copy's key
            // column is written as tuuid. The dictionary overrides the four parent columns with
            // the values given, so the copy belongs to the new plan and group. Its string keys
            // must match the column names exactly, since they do not come from the enum.
            return GetInsertIntoSelectCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EMobileSublink>(connection, "MobileSublink", "MobileSublinkuuid", suuid, tuuid, new Dictionary<string, object>() { { "Planuuid", planuuid }, { "PlanID", planid }, { "Groupuuid", groupuuid }, { "GroupID", groupid } });
        }
    }
}
