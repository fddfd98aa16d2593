using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidFolder = Pro.BidSogou.Model.BidData.MBidFolder;
using EBidFolder = Pro.BidSogou.Model.BidData.ColumnName.EBidFolder;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：BidFolder 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DBidFolderBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EBidFolder[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EBidFolder column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidFolder model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [BidFolder]([Folderuuid],[FolderType],[Serverid],[Name],[Pause],[BiddingRules],[Pinyin],[CreateTime],[UpdateTime]) values (@Folderuuid,@FolderType,@Serverid,@Name,@Pause,@BiddingRules,@Pinyin,@CreateTime,@UpdateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "Folderuuid", Value = model.Folderuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "FolderType", Value = model.FolderType });
            paramList.Add(new SQLiteParameter() { ParameterName = "Serverid", Value = model.Serverid });
            paramList.Add(new SQLiteParameter() { ParameterName = "Name", Value = model.Name });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pause", Value = model.Pause });
            paramList.Add(new SQLiteParameter() { ParameterName = "BiddingRules", Value = model.BiddingRules });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Delete 的Command；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [BidFolder] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MBidFolder> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidFolder[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [BidFolder] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EBidFolder> selected = new HashSet<EBidFolder>();
            foreach (EBidFolder name in (columns == null || columns.Length == 0) ? (EBidFolder[])System.Enum.GetValues(typeof(EBidFolder)) : columns)
                selected.Add(name);
            List<MBidFolder> list = new List<MBidFolder>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidFolder model = new MBidFolder();
                    object obj = null;
                    if (selected.Contains(EBidFolder.Folderuuid))
                    {
                        obj = reader["Folderuuid"];
                        if (obj != DBNull.Value) model.SetFolderuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidFolder.FolderType))
                    {
                        obj = reader["FolderType"];
                        if (obj != DBNull.Value) model.SetFolderType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidFolder.Serverid))
                    {
                        obj = reader["Serverid"];
                        if (obj != DBNull.Value) model.SetServerid(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidFolder.Name))
                    {
                        obj = reader["Name"];
                        if (obj != DBNull.Value) model.SetName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidFolder.Pause))
                    {
                        obj = reader["Pause"];
                        if (obj != DBNull.Value) model.SetPause(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidFolder.BiddingRules))
                    {
                        obj = reader["BiddingRules"];
                        if (obj != DBNull.Value) model.SetBiddingRules(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidFolder.Pinyin))
                    {
                        obj = reader["Pinyin"];
                        if (obj != DBNull.Value) model.SetPinyin(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidFolder.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidFolder.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
