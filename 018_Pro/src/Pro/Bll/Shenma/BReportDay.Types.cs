using System;
using System.Collections.Generic;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Hands each row parsed from a downloaded report file (a Pro.Model.ShenmaReport.MReportDay) to the
    /// caller, in file order.
    /// </summary>
    public delegate void ReportCallBack(object report);

    /// <summary>
    /// One row of the account's stored daily report (table MyReportall, read by
    /// DReportDay.GetModelReportAll): the day, the element it belongs to (the ids of the other
    /// levels are 0) and its figures.
    /// </summary>
    public class MyReportall
    {
        public DateTime RDateTime { get; set; }

        /// <summary>
        /// Report the row came from (ShenmaEnum.ReportItemType as a number).
        /// </summary>
        public long RType { get; set; }

        public long PlanID { get; set; }

        /// <summary>
        /// The plan (campaign) id under the name the advanced-element rows use.
        /// </summary>
        public long AdCampaignId { get { return PlanID; } set { PlanID = value; } }

        public long GroupID { get; set; }

        public long AdGroupId { get { return GroupID; } set { GroupID = value; } }

        public long KeywordID { get; set; }

        public long IdeaID { get; set; }

        public long IdeaId { get { return IdeaID; } set { IdeaID = value; } }

        public long PhoneID { get; set; }

        public long APPID { get; set; }

        public long APPId { get { return APPID; } set { APPID = value; } }

        public long SublinkID { get; set; }

        public long SublinkId { get { return SublinkID; } set { SublinkID = value; } }

        public long AdvAppID { get; set; }

        public long AdvCssID { get; set; }

        public long RClick { get; set; }

        public long RImpression { get; set; }

        public double RCost { get; set; }

        public double RCpc { get; set; }

        /// <summary>
        /// Click rate times MyTools.CtrMultiples.
        /// </summary>
        public long RCtr { get; set; }
    }

    /// <summary>
    /// Totals of one material over a date range (MyID is the id the query grouped on), the input
    /// of GetModelReportOther.
    /// </summary>
    public class MyReportModel
    {
        public long MyID { get; set; }

        public double RCost { get; set; }

        public double RCpc { get; set; }

        public int RClick { get; set; }

        public int RImpression { get; set; }

        public long RCtr { get; set; }
    }

    /// <summary>
    /// Fields of the CSV report files: each field is written followed by its comma.
    /// </summary>
    internal static class Stringer
    {
        /// <summary>
        /// The field and its separator; null counts as empty.
        /// </summary>
        public static string GetEmptyStr(string field)
        {
            return (field ?? string.Empty) + ",";
        }

        /// <summary>
        /// A text as one CSV field: trimmed, and quoted (inner quotes doubled) when it holds a
        /// comma, a quote or a line break.
        /// </summary>
        public static string CsvTrim(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            text = text.Trim();
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// A stored click rate (scaled by MyTools.CtrMultiples) as a percentage with two decimals,
        /// e.g. 75 as "0.75%".
        /// </summary>
        public static string FormatPersent2(double ctr)
        {
            return Pro.Common.MyTools.ConvertCtrToPer(ctr).ToString("0.00") + "%";
        }
    }

    public partial class BReportDay
    {
        private static string ToCsvField(string text)
        {
            return Stringer.GetEmptyStr(Stringer.CsvTrim(text));
        }

        private static string FormatPercentage(double ctr)
        {
            return Stringer.FormatPersent2(ctr);
        }
    }

    /// <summary>
    /// Header-name maps of the report readers (name → slot), built on first use and shared.
    /// </summary>
    internal static class CodeLookupTables
    {
        internal static Dictionary<string, int> DayHeaders;
        internal static Dictionary<string, int> KeywordHeaders;
        internal static Dictionary<string, int> IdeaHeaders;
        internal static Dictionary<string, int> SublinkHeaders;
        internal static Dictionary<string, int> PhoneHeaders;
    }
}
