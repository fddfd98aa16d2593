/*
 * Rebuilds per-ID daily material report totals from the raw MyReportall rows, and can also clear
 * that material data on its own. ReportRebuildState holds a caller-supplied connection and a date
 * range. Its RebuildReportData clears the old data, then runs ten grouped aggregate queries in one
 * transaction. Each query's reader goes to a callback that recomputes CTR and writes one row per
 * ID. ClearMaterialsState runs only the clear step in its own transaction. Callers set the
 * connection (and dates) first and read ReturnResult afterwards. The small filter classes are
 * predicates that match a MyReportall row by a nonzero ID.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;

using Pro.Common;
using Pro.DalInterface;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Bll.Shenma;
using Pro.Model.Shenma;
using Pro.DalSqlite;
using ICommand = Pro.BidSqlite.ICommand;
using DataAccessLayer;
namespace Pro.Bll.Shenma
{
    public partial class BReportDay
    {
        /// <summary>
        /// Single static instance shared by every query in the nested state classes below; each
        /// call gets the statement through an ICommand and hands the resulting DbDataReader to a
        /// callback.
        /// </summary>
        private static readonly ICustomDbOper CustomDbOper = new CustomDbOper();

        private sealed partial class SublinkFilter
        {
            /// <summary>
            /// The zero guard means a row whose SublinkID is 0 never matches, even when
            /// sublink.SublinkID is also 0.
            /// </summary>
            public bool MatchesSublink(MyReportall e)
            {
                return e.SublinkID != 0 && e.SublinkID == sublink.SublinkID;
            }
        }

        /// <summary>
        /// Holder for one VAdvancedAPP; advApp must be assigned before MatchesAdvApp is used, since
        /// the predicate dereferences it.
        /// </summary>
        private sealed class AdvAppFilter
        {
            public VAdvancedAPP advApp;

            public bool MatchesAdvApp(MyReportall e)
            {
                // Rows with AdvAppID 0 are rejected first, so a zero-ID advApp matches nothing.
                return e.AdvAppID != 0 && e.AdvAppID == advApp.AdvancedAPPID;
            }
        }

        /// <summary>
        /// Holder for one VAdvancedCss; the APP field must be set before MatchesAdvCss runs.
        /// </summary>
        private sealed class AdvCssFilter
        {
            public VAdvancedCss APP;

            public bool MatchesAdvCss(MyReportall e)
            {
                // As in the other filters, an AdvCssID of 0 never matches.
                return e.AdvCssID != 0 && e.AdvCssID == APP.AdvancedCssID;
            }
        }

        /// <summary>
        /// connection must be set before ClearMaterialsInTransaction is called; ReturnResult is
        /// read by the caller afterwards.
        /// </summary>
        private sealed class ClearMaterialsState
        {
            public bool ReturnResult;
            public DbConnection connection;

            /// <summary>
            /// 在事务中清空物料相关的所有数据
            /// </summary>
            public void ClearMaterialsInTransaction()
            {
                // BeginTransaction sits outside the try, so if it throws, the exception reaches
                // the caller and ReturnResult keeps whatever value it had.
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    ClearMaterialsDatas(connection);
                    //提交事务
                    transaction.Commit();
                    // Set to true only after Commit returns, so a failure in the clear or in the
                    // commit leaves it false.
                    ReturnResult = true;
                }
                catch (Exception ex)
                {
                    ReturnResult = false;
                    MyLog.Bll.Print.Error("清空物料数据：", ex);
                    // The error is logged before rolling back, so the log entry exists even if
                    // Rollback itself throws.
                    transaction.Rollback();//回滚
                }
            }
        }

        private sealed partial class ReportRebuildState
        {
            /// <summary>
            /// ReturnResult is the outcome flag; connection, beginDate and endDate must be assigned
            /// by the caller before RebuildReportData runs.
            /// </summary>
            public bool ReturnResult;
            public DbConnection connection;
            public DateTime beginDate;
            public DateTime endDate;

            /// <summary>
            /// 检索全部日物料报表（已填写对应ID）。
            /// </summary>
            public void RebuildReportData()
            {
                // Everything up to Commit runs between BeginTransaction and Commit on this one
                // connection. Any exception from the clear, a query or a write jumps to the catch,
                // rolls back and reports false.
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    //删除缓存内容的SQL语句
                    ClearMaterialsDatas(connection);
                    //执行SQL语句前的准备工作：
                    StringBuilder sqlsb = new StringBuilder();
                    // Shared template: {0} is the ID column aliased as MyID, and {1} is that ID's
                    // nonzero test. Clicks, impressions and cost are summed per ID, while CPC and
                    // CTR are averaged. The callbacks never read the averaged RCtr column; they
                    // recompute CTR from the sums.
                    sqlsb.Append("SELECT {0} AS MyID, sum(R.[RClick]) AS RClick, sum(R.[RImpression]) AS RImpression, sum(R.[RCost]) AS RCost, avg(R.[RCpc]) AS RCpc, avg(R.[RCtr]) AS RCtr FROM [MyReportall] R WHERE {1} ");
                    // {2} is the RDataType test and {3} an optional extra clause. {4} is the GROUP
                    // BY column. The date bounds come from the start/end string helpers and both
                    // are inclusive (>= and <=).
                    sqlsb.Append("AND {2}{3} AND R.RDatetime>= " + MyTools.SqlStringGetValue(BReportDay.getStartDatetimeToString(beginDate)) + " And R.RDatetime<=" + MyTools.SqlStringGetValue(BReportDay.getEndDatetimeToString(endDate)) + " GROUP BY {4} ");
                    // The folder query passes an empty {3}, so its only material condition is
                    // R.MaterialsID != 0 from {1}. The result is one row per MaterialsID.
                    string QuerymaterialsFolderSql = string.Format(sqlsb.ToString(), "R.[MaterialsID]", "R.MaterialsID != 0", "R.RDataType = " + 12, string.Empty, "R.[MaterialsID]");
                    // Traced through the template, this yields: SELECT R.[SublinkID] AS MyID, sums
                    // and averages ... WHERE R.SublinkID != 0 AND R.RDataType = 12 AND
                    // R.MaterialsID != 0 AND the date range, GROUP BY R.[SublinkID].
                    string QuerySublinkSql = string.Format(sqlsb.ToString(), "R.[SublinkID]", "R.SublinkID != 0", "R.RDataType = " + 12, " AND R.MaterialsID != 0", "R.[SublinkID]");
                    string QueryAdvAppSql = string.Format(sqlsb.ToString(), "R.[AdvAppID]", "R.AdvAppID != 0", "R.RDataType = " + 12, " AND R.MaterialsID != 0", "R.[AdvAppID]");
                    // Unlike the sublink, advanced-app and creative queries, which filter on
                    // RDataType 12, this one filters on 14. Each later query also uses its own
                    // RDataType value.
                    string QueryAdvCssSql = string.Format(sqlsb.ToString(), "R.[AdvCssID]", "R.AdvCssID != 0", "R.RDataType = " + 14, " AND R.MaterialsID != 0", "R.[AdvCssID]");
                    string QueryCreativeSql = string.Format(sqlsb.ToString(), "R.[CreativeID]", "R.CreativeID != 0", "R.RDataType = " + 12, " AND R.MaterialsID != 0", "R.[CreativeID]");
                    // Keyword, landing-page, image, phone and app queries differ only in their ID
                    // column and RDataType value (21, 22, 23, 26, 25).
                    string QueryKeywordSql = string.Format(sqlsb.ToString(), "R.[KeywordID]", "R.KeywordID != 0", "R.RDataType = " + 21, " AND R.MaterialsID != 0", "R.[KeywordID]");
                    string QueryDestLinkSql = string.Format(sqlsb.ToString(), "R.[DestLinkID]", "R.DestLinkID != 0", "R.RDataType = " + 22, " AND R.MaterialsID != 0", "R.[DestLinkID]");
                    string QueryMaterialImgSql = string.Format(sqlsb.ToString(), "R.[MaterialImageID]", "R.MaterialImageID != 0", "R.RDataType = " + 23, " AND R.MaterialsID != 0", "R.[MaterialImageID]");
                    string QueryPhoneSql = string.Format(sqlsb.ToString(), "R.[PhoneID]", "R.PhoneID != 0", "R.RDataType = " + 26, " AND R.MaterialsID != 0", "R.[PhoneID]");
                    string QueryAppSql = string.Format(sqlsb.ToString(), "R.[AppID]", "R.AppID != 0", "R.RDataType = " + 25, " AND R.MaterialsID != 0", "R.[AppID]");

                    //执行SQL语句
                    ICommand commandSQL = new ICommand();
                    //文件夹
                    commandSQL.Connection = connection;
                    // One ICommand is reused for all ten queries; Connection is set once and only
                    // SqlText changes between calls.
                    commandSQL.SqlText = QuerymaterialsFolderSql;
                    // The callback receives the reader for this query and consumes all of its rows
                    // before the next SqlText is assigned.
                    CustomDbOper.GetDbDataReader(commandSQL, SaveReportRowsType0);
                    //附加链接
                    commandSQL.SqlText = QuerySublinkSql;
                    CustomDbOper.GetDbDataReader(commandSQL, SaveReportRowsType1);
                    //高级应用
                    commandSQL.SqlText = QueryAdvAppSql;
                    CustomDbOper.GetDbDataReader(commandSQL, SaveReportRowsType2);
                    //高级代码
                    commandSQL.SqlText = QueryAdvCssSql;
                    CustomDbOper.GetDbDataReader(commandSQL, SaveReportRowsType3);
                    //创意
                    commandSQL.SqlText = QueryCreativeSql;
                    CustomDbOper.GetDbDataReader(commandSQL, SaveReportRowsType4);
                    //关键词
                    commandSQL.SqlText = QueryKeywordSql;
                    CustomDbOper.GetDbDataReader(commandSQL, SaveReportRowsType5);
                    //落地页
                    commandSQL.SqlText = QueryDestLinkSql;
                    // Landing-page rows are written by SaveReportRowsType9, which uses
                    // DataType.DestLink.
                    CustomDbOper.GetDbDataReader(commandSQL, SaveReportRowsType9);
                    commandSQL.SqlText = QueryMaterialImgSql;
                    // The image, phone and app results go to SaveImageRows, SavePhoneRows and
                    // SaveAppRows rather than the SaveReportRowsTypeN callbacks below.
                    CustomDbOper.GetDbDataReader(commandSQL, SaveImageRows);
                    commandSQL.SqlText = QueryPhoneSql;
                    CustomDbOper.GetDbDataReader(commandSQL, SavePhoneRows);
                    commandSQL.SqlText = QueryAppSql;
                    CustomDbOper.GetDbDataReader(commandSQL, SaveAppRows);

                    //提交事务
                    transaction.Commit();
                    // Reached only when the clear, all ten reads and every per-row write have
                    // succeeded and the commit has returned.
                    ReturnResult = true;
                }
                catch (Exception ex)
                {
                    ReturnResult = false;
                    MyLog.Bll.Print.Error("物料数据补齐：", ex);
                    transaction.Rollback();//回滚
                }
            }

            /// <summary>
            /// Writes one folder-level report row per MaterialsID group. The other
            /// SaveReportRowsTypeN callbacks repeat this body exactly and change only the DataType
            /// passed to the SQL builders.
            /// </summary>
            public void SaveReportRowsType0(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    // MyID holds whichever ID column the query grouped by, here MaterialsID.
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    //CTR=点击/曝光*100，保留精度为2
                    var ctr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    myModelReport.RCtr = ctr;
                    // A fresh command per row on the same connection, kept separate from the
                    // command whose reader is still being iterated.
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    // The statement text and its parameters both come from the same DataType and
                    // model, so they must be built as a pair.
                    command.SqlText = BReportDay.GetModelReportOther(DataType.Folder, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(DataType.Folder, myModelReport);
                    // One ExecuteNonQuery per grouped row; a throw here propagates out of the
                    // reader callback into RebuildReportData's catch.
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }

            /// <summary>
            /// Same as SaveReportRowsType0, but rows are grouped by SublinkID and written with
            /// DataType.Sublink.
            /// </summary>
            public void SaveReportRowsType1(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    //CTR=点击/曝光*100，保留精度为2
                    var ctr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    myModelReport.RCtr = ctr;
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    command.SqlText = BReportDay.GetModelReportOther(DataType.Sublink, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(DataType.Sublink, myModelReport);
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }

            /// <summary>
            /// Same row handling, grouped by AdvAppID and written with DataType.AdvancedAPP.
            /// </summary>
            public void SaveReportRowsType2(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    //CTR=点击/曝光*100，保留精度为2
                    var ctr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    myModelReport.RCtr = ctr;
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    command.SqlText = BReportDay.GetModelReportOther(DataType.AdvancedAPP, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(DataType.AdvancedAPP, myModelReport);
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }

            /// <summary>
            /// Same row handling, grouped by AdvCssID (RDataType 14 rows) and written with
            /// DataType.AdvancedCss.
            /// </summary>
            public void SaveReportRowsType3(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    //CTR=点击/曝光*100，保留精度为2
                    var ctr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    myModelReport.RCtr = ctr;
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    command.SqlText = BReportDay.GetModelReportOther(DataType.AdvancedCss, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(DataType.AdvancedCss, myModelReport);
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }

            /// <summary>
            /// Same row handling, grouped by CreativeID and written with DataType.Creative.
            /// </summary>
            public void SaveReportRowsType4(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    //CTR=点击/曝光*100，保留精度为2
                    var ctr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    myModelReport.RCtr = ctr;
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    command.SqlText = BReportDay.GetModelReportOther(DataType.Creative, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(DataType.Creative, myModelReport);
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }

            /// <summary>
            /// Same row handling, grouped by KeywordID (RDataType 21 rows) and written with
            /// DataType.Keyword.
            /// </summary>
            public void SaveReportRowsType5(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    //CTR=点击/曝光*100，保留精度为2
                    var ctr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    myModelReport.RCtr = ctr;
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    command.SqlText = BReportDay.GetModelReportOther(DataType.Keyword, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(DataType.Keyword, myModelReport);
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }

            /// <summary>
            /// Same row handling, grouped by DestLinkID (RDataType 22 rows) and written with
            /// DataType.DestLink.
            /// </summary>
            public void SaveReportRowsType9(DbDataReader reader)
            {
                while (reader.Read())
                {
                    MyReportModel myModelReport = new MyReportModel();
                    myModelReport.MyID = MyConvert.ToLong(reader["MyID"]);
                    myModelReport.RCost = MyConvert.ToDouble(reader["RCost"]);
                    myModelReport.RCpc = MyConvert.ToDouble(reader["RCpc"]);
                    myModelReport.RClick = MyConvert.ToInt(reader["RClick"]);
                    myModelReport.RImpression = MyConvert.ToInt(reader["RImpression"]);
                    //CTR=点击/曝光*100，保留精度为2
                    var ctr = myModelReport.RImpression == 0 ? 0 : (long)((decimal)myModelReport.RClick / myModelReport.RImpression * MyTools.CtrMultiples);
                    myModelReport.RCtr = ctr;
                    ICommand command = new ICommand();
                    command.Connection = connection;
                    command.SqlText = BReportDay.GetModelReportOther(DataType.DestLink, myModelReport);
                    command.Parameters = BReportDay.GetModelReportOtherParameters(DataType.DestLink, myModelReport);
                    DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                }
            }
        }
    }
}
