using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MTabs = Pro.BidSogou.Model.BidData.MTabs;
using ETabs = Pro.BidSogou.Model.BidData.ColumnName.ETabs;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：Tabs 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DTabsBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(ETabs[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (ETabs column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MTabs model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [Tabs]([UUID],[TabID],[TabName],[IDType],[TabColor]) values (@UUID,@TabID,@TabName,@IDType,@TabColor)";
            paramList.Add(new SQLiteParameter() { ParameterName = "UUID", Value = model.UUID });
            paramList.Add(new SQLiteParameter() { ParameterName = "TabID", Value = model.TabID });
            paramList.Add(new SQLiteParameter() { ParameterName = "TabName", Value = model.TabName });
            paramList.Add(new SQLiteParameter() { ParameterName = "IDType", Value = (int)model.IDType });
            paramList.Add(new SQLiteParameter() { ParameterName = "TabColor", Value = model.TabColor });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 UUID 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MTabs model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [Tabs] set ");
            if (model.IsTabID)
            {
                hasData = true;
                sqlText.Append(" [TabID] =@TabID ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TabID", Value = model.TabID });
            }
            if (model.IsTabName)
            {
                hasData = true;
                sqlText.Append(" [TabName] =@TabName ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TabName", Value = model.TabName });
            }
            if (model.IsIDType)
            {
                hasData = true;
                sqlText.Append(" [IDType] =@IDType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "IDType", Value = (int)model.IDType });
            }
            if (model.IsTabColor)
            {
                hasData = true;
                sqlText.Append(" [TabColor] =@TabColor ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "TabColor", Value = model.TabColor });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [UUID] =@key_UUID");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_UUID", Value = model.UUID });
            }
            else
                MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Delete 的Command；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [Tabs] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MTabs> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ETabs[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [Tabs] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<ETabs> selected = new HashSet<ETabs>();
            foreach (ETabs name in (columns == null || columns.Length == 0) ? (ETabs[])System.Enum.GetValues(typeof(ETabs)) : columns)
                selected.Add(name);
            List<MTabs> list = new List<MTabs>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MTabs model = new MTabs();
                    object obj = null;
                    if (selected.Contains(ETabs.UUID))
                    {
                        obj = reader["UUID"];
                        if (obj != DBNull.Value) model.SetUUID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(ETabs.TabID))
                    {
                        obj = reader["TabID"];
                        if (obj != DBNull.Value) model.SetTabID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(ETabs.TabName))
                    {
                        obj = reader["TabName"];
                        if (obj != DBNull.Value) model.SetTabName(Convert.ToString(obj));
                    }
                    if (selected.Contains(ETabs.IDType))
                    {
                        obj = reader["IDType"];
                        if (obj != DBNull.Value) model.SetIDType((SogouEnum.TabType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(ETabs.TabColor))
                    {
                        obj = reader["TabColor"];
                        if (obj != DBNull.Value) model.SetTabColor(Convert.ToString(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
