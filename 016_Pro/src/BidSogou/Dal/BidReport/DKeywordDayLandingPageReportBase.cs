using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MKeywordDayLandingPageReport = Pro.BidSogou.Model.BidReport.MKeywordDayLandingPageReport;
using EKeywordDayLandingPageReport = Pro.BidSogou.Model.BidReport.ColumnName.EKeywordDayLandingPageReport;

namespace Pro.BidSogou.Dal.BidReport
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：KeywordDayLandingPageReport 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DKeywordDayLandingPageReportBase : DBSqliteManager
    {
        /// <summary>
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EKeywordDayLandingPageReport[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EKeywordDayLandingPageReport column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MKeywordDayLandingPageReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayLandingPageReport[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [KeywordDayLandingPageReport] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EKeywordDayLandingPageReport> selected = new HashSet<EKeywordDayLandingPageReport>();
            foreach (EKeywordDayLandingPageReport name in (columns == null || columns.Length == 0) ? (EKeywordDayLandingPageReport[])System.Enum.GetValues(typeof(EKeywordDayLandingPageReport)) : columns)
                selected.Add(name);
            List<MKeywordDayLandingPageReport> list = new List<MKeywordDayLandingPageReport>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MKeywordDayLandingPageReport model = new MKeywordDayLandingPageReport();
                    object obj = null;
                    if (selected.Contains(EKeywordDayLandingPageReport.AccountId))
                    {
                        obj = reader["AccountId"];
                        if (obj != DBNull.Value) model.SetAccountId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.PlanId))
                    {
                        obj = reader["PlanId"];
                        if (obj != DBNull.Value) model.SetPlanId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.GroupId))
                    {
                        obj = reader["GroupId"];
                        if (obj != DBNull.Value) model.SetGroupId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.KeywordId))
                    {
                        obj = reader["KeywordId"];
                        if (obj != DBNull.Value) model.SetKeywordId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.IdeaId))
                    {
                        obj = reader["IdeaId"];
                        if (obj != DBNull.Value) model.SetIdeaId(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Searchword))
                    {
                        obj = reader["Searchword"];
                        if (obj != DBNull.Value) model.SetSearchword(Convert.ToString(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Device))
                    {
                        obj = reader["Device"];
                        if (obj != DBNull.Value) model.SetDevice((BidEnum.EDeviceType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.ReportDate))
                    {
                        obj = reader["ReportDate"];
                        if (obj != DBNull.Value) model.SetReportDate(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.ClickWx))
                    {
                        obj = reader["ClickWx"];
                        if (obj != DBNull.Value) model.SetClickWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.ClickBtnWx))
                    {
                        obj = reader["ClickBtnWx"];
                        if (obj != DBNull.Value) model.SetClickBtnWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.CopyWx))
                    {
                        obj = reader["CopyWx"];
                        if (obj != DBNull.Value) model.SetCopyWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.OpenWx))
                    {
                        obj = reader["OpenWx"];
                        if (obj != DBNull.Value) model.SetOpenWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.ScanWx))
                    {
                        obj = reader["ScanWx"];
                        if (obj != DBNull.Value) model.SetScanWx(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Submit))
                    {
                        obj = reader["Submit"];
                        if (obj != DBNull.Value) model.SetSubmit(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Phone))
                    {
                        obj = reader["Phone"];
                        if (obj != DBNull.Value) model.SetPhone(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Download))
                    {
                        obj = reader["Download"];
                        if (obj != DBNull.Value) model.SetDownload(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Register))
                    {
                        obj = reader["Register"];
                        if (obj != DBNull.Value) model.SetRegister(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Login))
                    {
                        obj = reader["Login"];
                        if (obj != DBNull.Value) model.SetLogin(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Dialogue))
                    {
                        obj = reader["Dialogue"];
                        if (obj != DBNull.Value) model.SetDialogue(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Cart))
                    {
                        obj = reader["Cart"];
                        if (obj != DBNull.Value) model.SetCart(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Order))
                    {
                        obj = reader["Order"];
                        if (obj != DBNull.Value) model.SetOrder(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Payment))
                    {
                        obj = reader["Payment"];
                        if (obj != DBNull.Value) model.SetPayment(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Signup))
                    {
                        obj = reader["Signup"];
                        if (obj != DBNull.Value) model.SetSignup(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.Activity))
                    {
                        obj = reader["Activity"];
                        if (obj != DBNull.Value) model.SetActivity(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.TConv1))
                    {
                        obj = reader["TConv1"];
                        if (obj != DBNull.Value) model.SetTConv1(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.TConv2))
                    {
                        obj = reader["TConv2"];
                        if (obj != DBNull.Value) model.SetTConv2(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EKeywordDayLandingPageReport.TConv3))
                    {
                        obj = reader["TConv3"];
                        if (obj != DBNull.Value) model.SetTConv3(Convert.ToInt64(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
