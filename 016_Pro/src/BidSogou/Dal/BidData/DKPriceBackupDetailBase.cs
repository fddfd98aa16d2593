using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MKPriceBackupDetail = Pro.BidSogou.Model.BidData.MKPriceBackupDetail;
using EKPriceBackupDetail = Pro.BidSogou.Model.BidData.ColumnName.EKPriceBackupDetail;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：KPriceBackupDetail 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DKPriceBackupDetailBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EKPriceBackupDetail[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EKPriceBackupDetail column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MKPriceBackupDetail model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [KPriceBackupDetail]([Backupuuid],[KeywordID],[AccountID],[PlanID],[GroupID],[Keyword],[PCPrice],[MBPrice],[PriceRatioType],[PriceRatio],[AccountName],[PlanName],[GroupName],[Pinyin],[CreateTime],[UpdateTime]) values (@Backupuuid,@KeywordID,@AccountID,@PlanID,@GroupID,@Keyword,@PCPrice,@MBPrice,@PriceRatioType,@PriceRatio,@AccountName,@PlanName,@GroupName,@Pinyin,@CreateTime,@UpdateTime)";
            paramList.Add(new SQLiteParameter() { ParameterName = "Backupuuid", Value = model.Backupuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordID", Value = model.KeywordID });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountID", Value = model.AccountID });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanID", Value = model.PlanID });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupID", Value = model.GroupID });
            paramList.Add(new SQLiteParameter() { ParameterName = "Keyword", Value = model.Keyword });
            paramList.Add(new SQLiteParameter() { ParameterName = "PCPrice", Value = model.PCPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "MBPrice", Value = model.MBPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatioType", Value = (int)model.PriceRatioType });
            paramList.Add(new SQLiteParameter() { ParameterName = "PriceRatio", Value = model.PriceRatio });
            paramList.Add(new SQLiteParameter() { ParameterName = "AccountName", Value = model.AccountName });
            paramList.Add(new SQLiteParameter() { ParameterName = "PlanName", Value = model.PlanName });
            paramList.Add(new SQLiteParameter() { ParameterName = "GroupName", Value = model.GroupName });
            paramList.Add(new SQLiteParameter() { ParameterName = "Pinyin", Value = model.Pinyin });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MKPriceBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKPriceBackupDetail[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [KPriceBackupDetail] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EKPriceBackupDetail> selected = new HashSet<EKPriceBackupDetail>();
            foreach (EKPriceBackupDetail name in (columns == null || columns.Length == 0) ? (EKPriceBackupDetail[])System.Enum.GetValues(typeof(EKPriceBackupDetail)) : columns)
                selected.Add(name);
            List<MKPriceBackupDetail> list = new List<MKPriceBackupDetail>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MKPriceBackupDetail model = new MKPriceBackupDetail();
                    object obj = null;
                    if (selected.Contains(EKPriceBackupDetail.Backupuuid))
                    {
                        obj = reader["Backupuuid"];
                        if (obj != DBNull.Value) model.SetBackupuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.KeywordID))
                    {
                        obj = reader["KeywordID"];
                        if (obj != DBNull.Value) model.SetKeywordID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.AccountID))
                    {
                        obj = reader["AccountID"];
                        if (obj != DBNull.Value) model.SetAccountID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.PlanID))
                    {
                        obj = reader["PlanID"];
                        if (obj != DBNull.Value) model.SetPlanID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.GroupID))
                    {
                        obj = reader["GroupID"];
                        if (obj != DBNull.Value) model.SetGroupID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.Keyword))
                    {
                        obj = reader["Keyword"];
                        if (obj != DBNull.Value) model.SetKeyword(Convert.ToString(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.PCPrice))
                    {
                        obj = reader["PCPrice"];
                        if (obj != DBNull.Value) model.SetPCPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.MBPrice))
                    {
                        obj = reader["MBPrice"];
                        if (obj != DBNull.Value) model.SetMBPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.PriceRatioType))
                    {
                        obj = reader["PriceRatioType"];
                        if (obj != DBNull.Value) model.SetPriceRatioType((Pro.BidSogou.Enum.SogouEnum.PriceRatioType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.PriceRatio))
                    {
                        obj = reader["PriceRatio"];
                        if (obj != DBNull.Value) model.SetPriceRatio(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.AccountName))
                    {
                        obj = reader["AccountName"];
                        if (obj != DBNull.Value) model.SetAccountName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.PlanName))
                    {
                        obj = reader["PlanName"];
                        if (obj != DBNull.Value) model.SetPlanName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.GroupName))
                    {
                        obj = reader["GroupName"];
                        if (obj != DBNull.Value) model.SetGroupName(Convert.ToString(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.Pinyin))
                    {
                        obj = reader["Pinyin"];
                        if (obj != DBNull.Value) model.SetPinyin(Convert.ToString(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EKPriceBackupDetail.UpdateTime))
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
