using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidFolderKeyword = Pro.BidSogou.Model.BidData.MBidFolderKeyword;
using EBidFolderKeyword = Pro.BidSogou.Model.BidData.ColumnName.EBidFolderKeyword;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：BidFolderKeyword 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DBidFolderKeywordBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EBidFolderKeyword[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EBidFolderKeyword column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidFolderKeyword model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [BidFolderKeyword]([Folderuuid],[KeywordID]) values (@Folderuuid,@KeywordID)";
            paramList.Add(new SQLiteParameter() { ParameterName = "Folderuuid", Value = model.Folderuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordID", Value = model.KeywordID });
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
            sqlText.Append("delete from [BidFolderKeyword] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MBidFolderKeyword> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidFolderKeyword[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [BidFolderKeyword] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EBidFolderKeyword> selected = new HashSet<EBidFolderKeyword>();
            foreach (EBidFolderKeyword name in (columns == null || columns.Length == 0) ? (EBidFolderKeyword[])System.Enum.GetValues(typeof(EBidFolderKeyword)) : columns)
                selected.Add(name);
            List<MBidFolderKeyword> list = new List<MBidFolderKeyword>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidFolderKeyword model = new MBidFolderKeyword();
                    object obj = null;
                    if (selected.Contains(EBidFolderKeyword.Folderuuid))
                    {
                        obj = reader["Folderuuid"];
                        if (obj != DBNull.Value) model.SetFolderuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidFolderKeyword.KeywordID))
                    {
                        obj = reader["KeywordID"];
                        if (obj != DBNull.Value) model.SetKeywordID(Convert.ToInt64(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
