/*
 * Writes two kinds of CSV report rows to a shared StreamWriter: one for app entries and one for
 * creative entries, with the same eleven-column layout. Each method can first write a header line.
 * It then loads every day-report record for the ad account once and, for each entry, picks the
 * records with the same campaign id and group id. An entry with no matching record still gets one
 * line of zero metrics. Otherwise it gets one line per record. Both methods depend on ToCsvField,
 * FormatPercentage and the resource string table for cell text and number formats.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// 日报表
    /// </summary>
    public partial class BReportDay
    {
        /// <summary>
        /// 应用报表行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteAppReportRows(DBKey db, List<VAdvancedAPP> AdvAppModels, string adAccountId, StreamWriter sb, bool headFlag, bool showDateFlag, string oneDate)
        {
            // This builder is used only for the header; each data line later gets a fresh builder,
            // so header text never leaks into a row.
            var sbLine = new StringBuilder(128);
            // The header has eleven cells, matching the eleven cells of every data row below.
            // Adding or removing a column means changing the header and both row branches
            // together.
            if (headFlag)
            {
                #region 表头
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188798)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188806)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188826)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188834)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188848)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188860)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188872)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188880)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188896)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188904)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(188912)));
                sb.WriteLine(sbLine.ToString());
                #endregion
            }

            // All report records for the account are fetched once, before the loop, and then
            // filtered in memory for each entry rather than queried per entry.
            var listRent = DataAccessLayer.DalRegistry.ShenmaReportDay.GetModelReportAll(db, adAccountId);
            // A null result ends the method after the header, if any, has been written, so no
            // entry rows appear, not even the zero rows.
            if (listRent == null) return;

            // Entries are written in list order. An empty list yields at most the header line.
            foreach (VAdvancedAPP advApp in AdvAppModels)
            {
                // The cast exposes APPName, which fills the second column in place of a title.
                var strAppName = ((MAdvancedAPP)advApp).APPName;//App名称
                var strGroupName = advApp.VGroupName;
                var strPlanName = advApp.VPlanName;
                var strOnlineStatus = advApp.VOnlineStatus;
                var strPause = advApp.VPause;

                // The metrics start at zero, so the no-report branch prints formatted zeros and a
                // zero percentage for these columns.
                var rCost = 0d;
                var rCpc = 0d;
                var rClick = 0d;
                var rImpression = 0d;
                var rCtr = 0d;

                // Records are matched only on campaign id and group id. Two entries that share
                // both ids therefore get the same set of metric rows.
                var modelRent = listRent.FindAll(m => m.AdCampaignId == advApp.AdCampaignId && m.AdGroupId == advApp.AdGroupId);
                // Matching no record still produces exactly one line, so every entry appears in
                // the output at least once.
                if (modelRent == null || modelRent.Count <= 0) //有广告无日报的情况
                {
                    sbLine = new StringBuilder(128);
                    // In this branch the period cell is always oneDate plus a resource suffix,
                    // whatever showDateFlag is.
                    sbLine.Append(ToCsvField(oneDate + ResourceStrings.LookupStrings.GetString(188922)));//推广期间
                    sbLine.Append(ToCsvField(strAppName));
                    sbLine.Append(ToCsvField(strOnlineStatus));
                    sbLine.Append(ToCsvField(strPause));
                    sbLine.Append(ToCsvField(strGroupName));
                    sbLine.Append(ToCsvField(strPlanName));
                    // Each metric is formatted with its own resource format string, separate from
                    // the ones used in the per-record branch below.
                    sbLine.Append(ToCsvField(rCost.ToString(ResourceStrings.LookupStrings.GetString(188934))));
                    sbLine.Append(ToCsvField(rCpc.ToString(ResourceStrings.LookupStrings.GetString(188946))));
                    sbLine.Append(ToCsvField(rClick.ToString(ResourceStrings.LookupStrings.GetString(188958))));
                    sbLine.Append(ToCsvField(rImpression.ToString(ResourceStrings.LookupStrings.GetString(188970))));
                    // The CTR column goes through FormatPercentage rather than a numeric format
                    // string, here applied to zero.
                    sbLine.Append(ToCsvField(FormatPercentage(rCtr)));
                    sb.WriteLine(sbLine.ToString());
                    continue;
                }

                // Each matching record becomes its own line. For example, three records for a
                // campaign and group give three lines that repeat the same name, status and group
                // cells.
                foreach (MyReportall entity in modelRent)
                {
                    // The record's values overwrite the zero defaults. They are read straight from
                    // the record, with no summing across records.
                    rCost = entity.RCost;//财务成本
                    rCpc = entity.RCpc;
                    rClick = entity.RClick;
                    rImpression = entity.RImpression;
                    rCtr = entity.RCtr;

                    // A new builder per line keeps each row's cells separate from the previous
                    // line.
                    sbLine = new StringBuilder(128);
                    // When showDateFlag is true, every line carries the single oneDate period.
                    // When it is false, the period cell comes from the record's own date.
                    if (showDateFlag)
                    {
                        sbLine.Append(ToCsvField(oneDate));//推广期间
                    }
                    else
                    {
                        // The record's RDateTime is rendered with a format string from the
                        // resource table.
                        sbLine.Append(ToCsvField(entity.RDateTime.ToString(ResourceStrings.LookupStrings.GetString(188982))));//推广期间
                    }

                    sbLine.Append(ToCsvField(strAppName));
                    sbLine.Append(ToCsvField(strOnlineStatus));
                    sbLine.Append(ToCsvField(strPause));
                    sbLine.Append(ToCsvField(strGroupName));
                    sbLine.Append(ToCsvField(strPlanName));
                    // These format ids differ from those in the no-report branch, so the two
                    // branches can format the same column differently.
                    sbLine.Append(ToCsvField(rCost.ToString(ResourceStrings.LookupStrings.GetString(189006))));
                    sbLine.Append(ToCsvField(rCpc.ToString(ResourceStrings.LookupStrings.GetString(189018))));
                    sbLine.Append(ToCsvField(rClick.ToString(ResourceStrings.LookupStrings.GetString(189030))));
                    sbLine.Append(ToCsvField(rImpression.ToString(ResourceStrings.LookupStrings.GetString(189042))));
                    sbLine.Append(ToCsvField(FormatPercentage(rCtr)));
                    // Each line is flushed to the writer as soon as it is built, so output order
                    // follows entry order and then record order.
                    sb.WriteLine(sbLine.ToString());
                }
            }
        }

        /// <summary>
        /// 创意级别报表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteCssReportRows(DBKey db, List<VAdvancedCss> advCssModels, string adAccountId, StreamWriter sb, bool headFlag, bool showDateFlag, string oneDate)
        {
            // As in the app version, this builder holds only the header; every row below starts a
            // new builder.
            var sbLine = new StringBuilder(128);
            if (headFlag)
            {
                #region 表头
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189054)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189062)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189078)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189086)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189100)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189112)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189124)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189132)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189148)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189156)));
                sbLine.Append(ToCsvField(ResourceStrings.LookupStrings.GetString(189164)));
                sb.WriteLine(sbLine.ToString());
                #endregion
            }

            // Same single fetch and null exit as the app version: a null list stops the method
            // after the optional header.
            var listRent = DataAccessLayer.DalRegistry.ShenmaReportDay.GetModelReportAll(db, adAccountId);
            if (listRent == null) return;

            foreach (VAdvancedCss advCss in advCssModels)
            {
                // The creative's Title fills the name column, the same position that APPName takes
                // in the app report.
                var strAppName = ((MAdvancedCss)advCss).Title;//创意名称
                var strGroupName = advCss.VGroupName;
                var strPlanName = advCss.VPlanName;
                var strOnlineStatus = advCss.VOnlineStatus;
                var strPause = advCss.VPause;

                //创意消费
                var rCost = 0d;
                var rCpc = 0d;
                var rClick = 0d;
                var rImpression = 0d;
                var rCtr = 0d;

                // Creatives are matched on campaign id and group id only, so creatives in the same
                // group receive identical metric rows.
                var modelRent = listRent.FindAll(m => m.AdCampaignId == advCss.AdCampaignId && m.AdGroupId == advCss.AdGroupId);
                if (modelRent == null || modelRent.Count <= 0) //有广告无日报的情况
                {
                    sbLine = new StringBuilder(128);
                    // Without matching records, the creative gets one line whose period is oneDate
                    // plus a resource suffix and whose metrics are zero.
                    sbLine.Append(ToCsvField(oneDate + ResourceStrings.LookupStrings.GetString(189174)));//推广期间
                    sbLine.Append(ToCsvField(strAppName));
                    sbLine.Append(ToCsvField(strOnlineStatus));
                    sbLine.Append(ToCsvField(strPause));
                    sbLine.Append(ToCsvField(strGroupName));
                    sbLine.Append(ToCsvField(strPlanName));
                    sbLine.Append(ToCsvField(rCost.ToString(ResourceStrings.LookupStrings.GetString(189186))));
                    sbLine.Append(ToCsvField(rCpc.ToString(ResourceStrings.LookupStrings.GetString(189198))));
                    sbLine.Append(ToCsvField(rClick.ToString(ResourceStrings.LookupStrings.GetString(189210))));
                    sbLine.Append(ToCsvField(rImpression.ToString(ResourceStrings.LookupStrings.GetString(189222))));
                    sbLine.Append(ToCsvField(FormatPercentage(rCtr)));
                    sb.WriteLine(sbLine.ToString());
                    continue;
                }

                // One output line per matching record, with the creative's text cells repeated on
                // each line.
                foreach (MyReportall entity in modelRent)
                {
                    rCost = entity.RCost;//财务成本
                    rCpc = entity.RCpc;
                    rClick = entity.RClick;
                    rImpression = entity.RImpression;
                    rCtr = entity.RCtr;

                    sbLine = new StringBuilder(128);
                    // showDateFlag picks between the fixed oneDate and each record's formatted
                    // RDateTime for the period cell.
                    if (showDateFlag)
                    {
                        sbLine.Append(ToCsvField(oneDate));//推广期间
                    }
                    else
                    {
                        sbLine.Append(ToCsvField(entity.RDateTime.ToString(ResourceStrings.LookupStrings.GetString(189234))));//推广期间
                    }

                    sbLine.Append(ToCsvField(strAppName));
                    sbLine.Append(ToCsvField(strOnlineStatus));
                    sbLine.Append(ToCsvField(strPause));
                    sbLine.Append(ToCsvField(strGroupName));
                    sbLine.Append(ToCsvField(strPlanName));
                    sbLine.Append(ToCsvField(rCost.ToString(ResourceStrings.LookupStrings.GetString(189258))));
                    sbLine.Append(ToCsvField(rCpc.ToString(ResourceStrings.LookupStrings.GetString(189270))));
                    sbLine.Append(ToCsvField(rClick.ToString(ResourceStrings.LookupStrings.GetString(189282))));
                    sbLine.Append(ToCsvField(rImpression.ToString(ResourceStrings.LookupStrings.GetString(189294))));
                    sbLine.Append(ToCsvField(FormatPercentage(rCtr)));
                    // The line is written right away. The column order must stay the same as the
                    // creative header above.
                    sb.WriteLine(sbLine.ToString());
                }
            }
        }
    }
}
