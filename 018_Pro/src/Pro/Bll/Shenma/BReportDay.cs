/*
 * Writes three kinds of daily CSV-style report blocks (ads, creatives and creative sublinks) to a
 * caller-supplied StreamWriter. Each writer optionally emits a header line, loads every report
 * record for the given adAccountId through DalRegistry.ShenmaReportDay.GetModelReportAll, then
 * walks the supplied model list. For each model it keeps the records whose matching id field
 * equals the model's Id. It writes one line per matched record, or a single zero-metric line when
 * nothing matches. The three methods share no state; the caller owns the writer and decides,
 * through headFlag, whether a block starts with a header.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Pro.Common;
using Pro.Model.Shenma;
using Pro.Model;
using Pro.DalInterface.Shenma;
using Pro.DalSqlite.Shenma;
using Pro.Exceptions;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// 日报
    /// </summary>
    public partial class BReportDay
    {
        //广告
        /// <summary>
        /// 广告
        /// </summary>
        /// <param name="db">数据操作类对象</param>
        /// <param name="APPModels">广告模型集合</param>
        /// <param name="adAccountId">天（类型：日报“MSearch.Today”，“MSearch.Yesterday”，“MSearch.WillToday”；历史报告“Pro.Common.ReportCommon.GetDate(Pro.Common.ReportCommon.DateGroup.TODAY)”）</param>
        /// <param name="writer">写入流</param>
        /// <param name="headFlag">是否要求写报表头“true”写文头</param>
        /// <param name="showDateFlag">“true”日期列写前置字符串，false写数据日期</param>
        /// <param name="oneDate">前置字符串</param>
        private static void WriteAppReport(DBKey db, List<VAPP> APPModels, string adAccountId, StreamWriter writer, bool headFlag, bool showDateFlag, string oneDate)
        {
            //文头
            StringBuilder h = new StringBuilder(128);
            // The header is written only when headFlag is true. A caller that appends several blocks to
            // one stream can pass false to avoid repeating it.
            if (headFlag)
            {
                // Eleven header cells; each data line below also appends eleven cells. A new
                // column has to be added here and in both row branches, or the lines stop lining
                // up with the header.
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("日期")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("广告名称")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("状态")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广组")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广计划")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("暂停")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("消费：点击推广产生的费用总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("平均点击价格：消费总和除以点击量总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("点击量：广告被点击次数总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("展现：推广结果在用户浏览页面上的展现次数总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("点击率：点击量总和除以展现总和的百分比")));
                // The header builder is not cleared after this write. Each data line starts from
                // its own new StringBuilder, so no header text leaks into the rows.
                writer.WriteLine(h.ToString());
            }
            //数据
            List<MyReportall> reportRows = DataAccessLayer.DalRegistry.ShenmaReportDay.GetModelReportAll(db, adAccountId);
            // The records are loaded once per call and shared by every ad in APPModels. A null
            // result ends the method after the header, with no lines at all, not even zero rows.
            // An empty list instead gives each ad one zero-metric line.
            if (reportRows != null)
            {
                // APPModels must not be null, since foreach on a null list throws. Each ad yields
                // at least one line whenever records were loaded.
                foreach (VAPP u in APPModels)
                {
                    string APPName = u.APPName;
                    string GroupName = u.VGroupName;
                    string PlanName = u.VPlanName;
                    string VOnlineStatus = u.VOnlineStatus; ;
                    string VPause = u.VPause;
                    // These zeros are what the no-record line prints. The record branch overwrites
                    // them for each matched record.
                    double RCost = 0;
                    double RCpc = 0;
                    double RClick = 0;
                    double RImpression = 0;
                    double RCtr = 0;
                    // Each ad rescans the whole record list, so the work grows with ads times
                    // records. Only APPId is compared. List.FindAll returns an empty list, not
                    // null, when nothing matches, so the Count test is what picks the branch.
                    List<MyReportall> matchedRows = reportRows.FindAll(row =>
                    {
                        if (row.APPId == u.Id)
                        {
                            return true;
                        }
                        return false;
                    });

                    // An ad with no records still appears, with zero metrics. This row always
                    // takes oneDate in the date column whatever showDateFlag says, because there is no record date
                    // to print.
                    if (matchedRows == null || matchedRows.Count <= 0)
                    {
                        // A fresh builder, so this line holds only this ad's cells.
                        h = new StringBuilder(128);
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(oneDate)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(APPName)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VOnlineStatus)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VPause)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(GroupName)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(PlanName)));
                        // "N" uses the current culture's grouping and decimal digits. Under a
                        // culture with comma grouping and two decimals, 1234.5 becomes "1,234.50",
                        // and "N0" below turns 1234 into "1,234". Zero metrics print as "0.00",
                        // "0.00", "0" and "0".
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCost.ToString("N"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCpc.ToString("N"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RClick.ToString("N0"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RImpression.ToString("N0"))));
                        // RCtr goes to FormatPersent2 exactly as held; it is not derived from
                        // clicks and impressions here.
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Stringer.FormatPersent2(RCtr))));
                        writer.WriteLine(h.ToString());
                    }
                    else
                    {
                        //数据
                        foreach (MyReportall row in matchedRows)
                        {
                            // All five metrics are copied from the record as stored. Cost per
                            // click and click rate are not recomputed from cost, clicks and
                            // impressions, even though the header text describes them as
                            // quotients.
                            RCost = row.RCost;
                            RCpc = row.RCpc;
                            RClick = row.RClick;
                            RImpression = row.RImpression;
                            RCtr = row.RCtr;
                            // A new builder per record keeps cells from piling up across lines.
                            // Reusing one without clearing would append each record onto the
                            // previous one.
                            h = new StringBuilder(128);
                            // When showDateFlag is true, each line is labelled with oneDate instead of its own
                            // date, so multiple records for one ad become indistinguishable by
                            // date.
                            if (showDateFlag)
                            {
                                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(oneDate)));
                            }
                            else
                            {
                                // The record date is written as four-digit year, two-digit month
                                // and two-digit day with literal hyphens. The time of day is
                                // dropped.
                                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(row.RDateTime.ToString("yyyy-MM-dd"))));
                            }
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(APPName)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VOnlineStatus)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VPause)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(GroupName)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(PlanName)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCost.ToString("N"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCpc.ToString("N"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RClick.ToString("N0"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RImpression.ToString("N0"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Stringer.FormatPersent2(RCtr))));
                            // No aggregation happens: an ad with three matching records produces
                            // three lines, each carrying that ad's same name, status, group and
                            // plan cells.
                            writer.WriteLine(h.ToString());
                        }
                    }
                }
            }
        }
        //推广创意
        /// <summary>
        /// 推广创意
        /// </summary>
        /// <param name="db">数据操作类对象</param>
        /// <param name="ideaModels">推广创意模型集合</param>
        /// <param name="adAccountId">天（类型：日报“MSearch.Today”，“MSearch.Yesterday”，“MSearch.WillToday”；历史报告“Pro.Common.ReportCommon.GetDate(Pro.Common.ReportCommon.DateGroup.TODAY)”）</param>
        /// <param name="writer">写入流</param>
        /// <param name="headFlag">是否要求写报表头“true”写文头</param>
        /// <param name="showDateFlag">“true”日期列写前置字符串，false写数据日期</param>
        /// <param name="oneDate">前置字符串</param>
        private static void WriteIdeaReport(DBKey db, List<VIdea> ideaModels, string adAccountId, StreamWriter writer, bool headFlag, bool showDateFlag, string oneDate)
        {
            //文头
            StringBuilder h = new StringBuilder(128);
            // The header is written only when headFlag is true.
            if (headFlag)
            {
                // Fourteen header cells. The data lines below also append fourteen, so header and
                // rows must be changed together.
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("日期")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("标题")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("描述1")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广链接")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("展现")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("状态")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("暂停")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广组")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广计划")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("消费：点击推广产生的费用总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("平均点击价格：消费总和除以点击量总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("点击量：广告被点击次数总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("展现：推广结果在用户浏览页面上的展现次数总和")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("点击率：点击量总和除以展现总和的百分比")));
                writer.WriteLine(h.ToString());
            }
            //数据
            List<MyReportall> reportRows = DataAccessLayer.DalRegistry.ShenmaReportDay.GetModelReportAll(db, adAccountId);
            // As in the ad report, the records are loaded once per call. A null result leaves only
            // the header, if one was asked for.
            if (reportRows != null)
            {
                // ideaModels must not be null. Each idea gets one or more lines.
                foreach (VIdea u in ideaModels)
                {
                    string Title = u.Title;
                    string Description1 = u.Description1;
                    string GroupName = u.VGroupName;
                    string PlanName = u.VPlanName;
                    string VOnlineStatus = u.VOnlineStatus; ;
                    string VPause = u.VPause;
                    // Both the visit URL and the display URL are written, in adjacent columns
                    // after the description.
                    string VisitUrl = u.VisitUrl;
                    string ShowUrl = u.ShowUrl;
                    double RCost = 0;
                    double RCpc = 0;
                    double RClick = 0;
                    double RImpression = 0;
                    double RCtr = 0;
                    // Only IdeaId is compared. A record counts for every idea in ideaModels
                    // sharing that Id, so duplicate ids produce repeated lines.
                    List<MyReportall> matchedRows = reportRows.FindAll(row =>
                    {
                        if (row.IdeaId == u.Id)
                        {
                            return true;
                        }
                        return false;
                    });

                    // An idea without records gets a zero row labelled with oneDate regardless of showDateFlag.
                    if (matchedRows == null || matchedRows.Count <= 0)
                    {
                        // The zero line takes oneDate and the zero metrics set above.
                        h = new StringBuilder(128);
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(oneDate)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Title)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description1)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VisitUrl)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(ShowUrl)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VOnlineStatus)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VPause)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(GroupName)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(PlanName)));
                        // Same numeric formatting as the ad report: two-decimal grouped cost and
                        // price, whole-number grouped clicks and impressions.
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCost.ToString("N"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCpc.ToString("N"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RClick.ToString("N0"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RImpression.ToString("N0"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Stringer.FormatPersent2(RCtr))));
                        writer.WriteLine(h.ToString());
                    }
                    else
                    {
                        //数据
                        foreach (MyReportall row in matchedRows)
                        {
                            // Metrics are copied as stored, one line per record, with no summing
                            // across records of the same idea.
                            RCost = row.RCost;
                            RCpc = row.RCpc;
                            RClick = row.RClick;
                            RImpression = row.RImpression;
                            RCtr = row.RCtr;
                            h = new StringBuilder(128);
                            // When showDateFlag is true, oneDate replaces the record date in the first column.
                            if (showDateFlag)
                            {
                                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(oneDate)));
                            }
                            else
                            {
                                // Same yyyy-MM-dd record date as the ad report, used only when
                                // showDateFlag is false.
                                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(row.RDateTime.ToString("yyyy-MM-dd"))));
                            }
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Title)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description1)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VisitUrl)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(ShowUrl)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VOnlineStatus)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VPause)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(GroupName)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(PlanName)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCost.ToString("N"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCpc.ToString("N"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RClick.ToString("N0"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RImpression.ToString("N0"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Stringer.FormatPersent2(RCtr))));
                            // One line per matched record. The idea's text and URL cells repeat on
                            // each of them.
                            writer.WriteLine(h.ToString());
                        }
                    }
                }
            }
        }
        //推广创意附加链接
        /// <summary>
        /// 推广创意附加链接
        /// </summary>
        /// <param name="db">数据操作类对象</param>
        /// <param name="sublinkModels">推广创意附加链接模型集合</param>
        /// <param name="adAccountId">天（类型：日报“MSearch.Today”，“MSearch.Yesterday”，“MSearch.WillToday”；历史报告“Pro.Common.ReportCommon.GetDate(Pro.Common.ReportCommon.DateGroup.TODAY)”）</param>
        /// <param name="writer">写入流</param>
        /// <param name="headFlag">是否要求写报表头“true”写文头</param>
        /// <param name="showDateFlag">“true”日期列写前置字符串，false写数据日期</param>
        /// <param name="oneDate">前置字符串</param>
        private static void WriteSublinkReport(DBKey db, List<VSublink> sublinkModels, string adAccountId, StreamWriter writer, bool headFlag, bool showDateFlag, string oneDate)
        {
            //文头
            StringBuilder h = new StringBuilder(128);
            // The header is written only when headFlag is true. These metric headers are the short names
            // without the explanations used in the other two reports.
            if (headFlag)
            {
                // Eighteen header cells: the date, four description/link pairs, four status and
                // parent cells, and five metrics. Each data line writes the same eighteen in the
                // same order.
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("日期")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("描述语1")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广链接1")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("描述语2")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广链接2")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("描述语3")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广链接3")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("描述语4")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广链接4")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("审核状态")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("暂停")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广组")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("推广计划")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("消费")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("平均点击价格")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("点击量")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("展现")));
                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim("点击率")));
                writer.WriteLine(h.ToString());
            }
            //数据
            List<MyReportall> reportRows = DataAccessLayer.DalRegistry.ShenmaReportDay.GetModelReportAll(db, adAccountId);
            // The records are loaded once and filtered per sublink. A null result writes nothing
            // after the header.
            if (reportRows != null)
            {
                // sublinkModels must not be null. Each sublink yields one or more lines.
                foreach (VSublink u in sublinkModels)
                {
                    // All four description/link pairs are appended on every line whether or not
                    // they are filled, so the metric columns always stay in the same positions.
                    string Description1 = u.Description1;
                    string DescriptionUrl1 = u.DescriptionUrl1;
                    string Description2 = u.Description2;
                    string DescriptionUrl2 = u.DescriptionUrl2;
                    string Description3 = u.Description3;
                    string DescriptionUrl3 = u.DescriptionUrl3;
                    string Description4 = u.Description4;
                    string DescriptionUrl4 = u.DescriptionUrl4;
                    string GroupName = u.VGroupName;
                    string PlanName = u.VPlanName;
                    string VOnlineStatus = u.VOnlineStatus; ;
                    string VPause = u.VPause;
                    double RCost = 0;
                    double RCpc = 0;
                    double RClick = 0;
                    double RImpression = 0;
                    double RCtr = 0;
                    // Only SublinkId is compared. A record whose SublinkId matches is listed here
                    // whatever its other id fields hold.
                    List<MyReportall> matchedRows = reportRows.FindAll(row =>
                    {
                        if (row.SublinkId == u.Id)
                        {
                            return true;
                        }
                        return false;
                    });

                    // A sublink without records gets a zero row with oneDate in the date column
                    // regardless of showDateFlag.
                    if (matchedRows == null || matchedRows.Count <= 0)
                    {
                        // A fresh builder for the single zero line. Its metric cells come from the
                        // zeros initialised above.
                        h = new StringBuilder(128);
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(oneDate)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description1)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl1)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description2)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl2)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description3)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl3)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description4)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl4)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VOnlineStatus)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VPause)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(GroupName)));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(PlanName)));
                        // Same formats as the other reports: "N" for cost and average price, "N0"
                        // for counts, FormatPersent2 for the rate.
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCost.ToString("N"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCpc.ToString("N"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RClick.ToString("N0"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RImpression.ToString("N0"))));
                        h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Stringer.FormatPersent2(RCtr))));
                        writer.WriteLine(h.ToString());
                    }
                    else
                    {
                        //数据
                        foreach (MyReportall row in matchedRows)
                        {
                            // Metrics are taken from the record unchanged. As in the other two
                            // reports, nothing is summed or recomputed.
                            RCost = row.RCost;
                            RCpc = row.RCpc;
                            RClick = row.RClick;
                            RImpression = row.RImpression;
                            RCtr = row.RCtr;
                            h = new StringBuilder(128);
                            // When showDateFlag is true, oneDate replaces the record date.
                            if (showDateFlag)
                            {
                                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(oneDate)));
                            }
                            else
                            {
                                // The record's own date is shown only when showDateFlag is false,
                                // formatted yyyy-MM-dd.
                                h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(row.RDateTime.ToString("yyyy-MM-dd"))));
                            }
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description1)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl1)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description2)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl2)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description3)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl3)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Description4)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(DescriptionUrl4)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VOnlineStatus)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(VPause)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(GroupName)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(PlanName)));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCost.ToString("N"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RCpc.ToString("N"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RClick.ToString("N0"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(RImpression.ToString("N0"))));
                            h.Append(Stringer.GetEmptyStr(Stringer.CsvTrim(Stringer.FormatPersent2(RCtr))));
                            // Each matched record writes its own line. The writer is neither
                            // flushed nor closed here, so that stays with the caller.
                            writer.WriteLine(h.ToString());
                        }
                    }
                }
            }
        }
    }
}
