using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Pro.Common;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    public partial class BReportDay
    {
        /// <summary>
        /// One element of a day-report export: what its line shows and which stored report rows
        /// are its own.
        /// </summary>
        private sealed class OutItem
        {
            public string Name;
            public string OnlineStatus;
            public string Pause;
            public string GroupName;
            public string PlanName;
            public Func<MyReportall, bool> Owns;
        }

        private static void WriteOut(DBKey db, List<VPlan> models, string adAccountId, StreamWriter sb, bool headFlag, string oneDate)
        {
            WriteOutRows(db, adAccountId, sb, headFlag, false, oneDate, (models ?? new List<VPlan>()).Select(m => new OutItem
            {
                Name = m.PlanName, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = string.Empty, PlanName = m.PlanName,
                Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.Plan && r.PlanID == m.PlanId
            }));
        }

        private static void WriteOut(DBKey db, List<VGroup> models, string adAccountId, StreamWriter sb, bool headFlag, string oneDate)
        {
            WriteOutRows(db, adAccountId, sb, headFlag, false, oneDate, (models ?? new List<VGroup>()).Select(m => new OutItem
            {
                Name = m.GroupName, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.GroupName, PlanName = m.VPlanName,
                Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.Keyword && r.GroupID == m.GroupID
            }));
        }

        private static void WriteOut(DBKey db, List<VKeyWord> models, string adAccountId, StreamWriter sb, bool headFlag, bool showDateFlag, string oneDate)
        {
            WriteOutRows(db, adAccountId, sb, headFlag, showDateFlag, oneDate, (models ?? new List<VKeyWord>()).Select(m => new OutItem
            {
                Name = m.KeyWord, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.Keyword && r.KeywordID == m.KeyWordID
            }));
        }

        private static void WriteOut(DBKey db, List<VPhone> models, string adAccountId, StreamWriter sb, bool headFlag, bool showDateFlag, string oneDate)
        {
            WriteOutRows(db, adAccountId, sb, headFlag, showDateFlag, oneDate, (models ?? new List<VPhone>()).Select(m => new OutItem
            {
                Name = m.PhoneNum, OnlineStatus = m.VOnlineStatus, Pause = m.VPause, GroupName = m.VGroupName, PlanName = m.VPlanName,
                Owns = r => r.RType == (long)ShenmaEnum.ReportItemType.Phone && r.PhoneID == m.PhoneID
            }));
        }

        /// <summary>
        /// The export lines of the elements, as WriteAppReport writes them: an optional header, then
        /// per element one line per day of its stored report rows (a plan its plan-report rows, a
        /// group the keyword rows of the group, summed by day; dated with oneDate when showDateFlag
        /// is set), or one zero line with oneDate when it has none.
        /// </summary>
        private static void WriteOutRows(DBKey db, string adAccountId, StreamWriter sb, bool headFlag, bool showDateFlag, string oneDate, IEnumerable<OutItem> items)
        {
            if (headFlag)
            {
                sb.WriteLine(string.Concat(new[] { "日期", "名称", "状态", "暂停", "推广组", "推广计划", "消费", "平均点击价格", "点击量", "展现", "点击率" }.Select(ToCsvField)));
            }
            List<MyReportall> rows = DataAccessLayer.DalRegistry.ShenmaReportDay.GetModelReportAll(db, adAccountId);
            if (rows == null) return;
            foreach (OutItem item in items)
            {
                List<MyReportall> own = rows.FindAll(r => item.Owns(r));
                if (own.Count == 0)
                {
                    sb.WriteLine(OutLine(oneDate, item, 0, 0, 0, 0, 0));
                    continue;
                }
                foreach (IGrouping<DateTime, MyReportall> day in own.GroupBy(r => r.RDateTime.Date).OrderBy(g => g.Key))
                {
                    double cost = day.Sum(r => r.RCost);
                    long click = day.Sum(r => r.RClick);
                    long impression = day.Sum(r => r.RImpression);
                    double cpc = click == 0 ? 0 : cost / click;
                    double ctr = impression == 0 ? 0 : (long)((decimal)click / impression * MyTools.CtrMultiples);
                    sb.WriteLine(OutLine(showDateFlag ? oneDate : day.Key.ToString("yyyy-MM-dd"), item, cost, cpc, click, impression, ctr));
                }
            }
        }

        private static string OutLine(string date, OutItem item, double cost, double cpc, double click, double impression, double ctr)
        {
            StringBuilder line = new StringBuilder(128);
            line.Append(ToCsvField(date));
            line.Append(ToCsvField(item.Name));
            line.Append(ToCsvField(item.OnlineStatus));
            line.Append(ToCsvField(item.Pause));
            line.Append(ToCsvField(item.GroupName));
            line.Append(ToCsvField(item.PlanName));
            line.Append(ToCsvField(cost.ToString("N")));
            line.Append(ToCsvField(cpc.ToString("N")));
            line.Append(ToCsvField(click.ToString("N0")));
            line.Append(ToCsvField(impression.ToString("N0")));
            line.Append(ToCsvField(FormatPercentage(ctr)));
            return line.ToString();
        }
    }
}
