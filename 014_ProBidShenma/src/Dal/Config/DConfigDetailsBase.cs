using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidShenma.BidManager.Enum;
using MConfigDetails = Pro.BidShenma.Model.Config.MConfigDetails;
using EConfigDetails = Pro.BidShenma.Model.Config.ColumnName.EConfigDetails;

namespace Pro.BidShenma.Dal.Config
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：ConfigDetails 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的表已建（BidDataSchema.Open 时建）。
    /// </summary>
    public class DConfigDetailsBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EConfigDetails[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EConfigDetails column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MConfigDetails model)
        {
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [ConfigDetails]([Itemuuid],[Configuuid],[ItemType],[ItemValue],[Description],[UpdateTime],[CreateTime]) values (@Itemuuid,@Configuuid,@ItemType,@ItemValue,@Description,@UpdateTime,@CreateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "Itemuuid", Value = model.Itemuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "Configuuid", Value = model.Configuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "ItemType", Value = model.ItemType });
            paramList.Add(new SQLiteParameter() { ParameterName = "ItemValue", Value = model.ItemValue });
            paramList.Add(new SQLiteParameter() { ParameterName = "Description", Value = model.Description });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 Itemuuid 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MConfigDetails model, List<SqlWhere> wheres)
        {
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [ConfigDetails] set ");
            if (model.IsConfiguuid)
            {
                hasData = true;
                sqlText.Append(" [Configuuid] =@Configuuid ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Configuuid", Value = model.Configuuid });
            }
            if (model.IsItemType)
            {
                hasData = true;
                sqlText.Append(" [ItemType] =@ItemType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ItemType", Value = model.ItemType });
            }
            if (model.IsItemValue)
            {
                hasData = true;
                sqlText.Append(" [ItemValue] =@ItemValue ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ItemValue", Value = model.ItemValue });
            }
            if (model.IsDescription)
            {
                hasData = true;
                sqlText.Append(" [Description] =@Description ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Description", Value = model.Description });
            }
            if (model.IsUpdateTime)
            {
                hasData = true;
                sqlText.Append(" [UpdateTime] =@UpdateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            }
            if (model.IsCreateTime)
            {
                hasData = true;
                sqlText.Append(" [CreateTime] =@CreateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [Itemuuid] =@key_Itemuuid");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_Itemuuid", Value = model.Itemuuid });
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
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [ConfigDetails] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MConfigDetails> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EConfigDetails[] columns)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [ConfigDetails] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EConfigDetails> selected = new HashSet<EConfigDetails>();
            foreach (EConfigDetails name in (columns == null || columns.Length == 0) ? (EConfigDetails[])System.Enum.GetValues(typeof(EConfigDetails)) : columns)
                selected.Add(name);
            List<MConfigDetails> list = new List<MConfigDetails>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MConfigDetails model = new MConfigDetails();
                    object obj = null;
                    if (selected.Contains(EConfigDetails.Itemuuid))
                    {
                        obj = reader["Itemuuid"];
                        if (obj != DBNull.Value) model.SetItemuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EConfigDetails.Configuuid))
                    {
                        obj = reader["Configuuid"];
                        if (obj != DBNull.Value) model.SetConfiguuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EConfigDetails.ItemType))
                    {
                        obj = reader["ItemType"];
                        if (obj != DBNull.Value) model.SetItemType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EConfigDetails.ItemValue))
                    {
                        obj = reader["ItemValue"];
                        if (obj != DBNull.Value) model.SetItemValue(Convert.ToString(obj));
                    }
                    if (selected.Contains(EConfigDetails.Description))
                    {
                        obj = reader["Description"];
                        if (obj != DBNull.Value) model.SetDescription(Convert.ToString(obj));
                    }
                    if (selected.Contains(EConfigDetails.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EConfigDetails.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
