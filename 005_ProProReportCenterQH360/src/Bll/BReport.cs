using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSqlite;
using Pro.DalSqlite.Shenma;
using Pro.Model;
using Pro.Model.QH360;
using SqlSort = Pro.Model.SqlSort;
using SqlWhere = Pro.Model.SqlWhere;
using SearchSign = Pro.Model.SearchSign;
using ConnectionSign = Pro.Model.ConnectionSign;

namespace Pro.Bll.QH360
{
    /// <summary>
    /// 360报告中心的报告记录：每个账户库（DBKey）的 Report 表，一行一份已下载的报告。
    /// </summary>
    public static class BReport
    {
        private const string TableName = "Report";

        private static DShenmaTable<MReport> Table(DBKey key)
        {
            return new DShenmaTable<MReport>(key, TableName, EReport.Reportuuid.ToString(), Enum.GetNames(typeof(EReport)));
        }

        public static int Insert(DBKey key, MReport report)
        {
            return Table(key).Insert(new[] { report });
        }

        public static int DeleteByReportUuid(DBKey key, string reportUuid)
        {
            return Table(key).DeleteByKeys(new[] { reportUuid });
        }

        public static int DeleteByFileName(DBKey key, string fileName)
        {
            return Table(key).Delete(new List<SqlWhere>()
            {
                new SqlWhere() { ColumnName = EReport.FileName.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = fileName }
            });
        }

        /// <summary>
        /// Hands the open reader of the selected rows to the callback (group is not used by this table).
        /// </summary>
        public static void GetDataReader(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, IDbDataReaderCallBack callback)
        {
            Table(key).GetDataReader(wheres, sorts, limit == null ? 0 : limit.Index, limit == null ? 0 : limit.Length, reader => callback(reader));
        }

        /// <summary>
        /// The selected rows with the given columns filled (all columns when none are given).
        /// </summary>
        public static List<MReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EReport[] columns)
        {
            string[] wanted = columns.Select(c => c.ToString()).ToArray();
            return limit == null ? Table(key).GetList(wheres, sorts, wanted) : Table(key).GetList(wheres, sorts, limit.Index, limit.Length, wanted);
        }
    }

    /// <summary>
    /// 360账户库中的推广计划
    /// </summary>
    public static class BPlan
    {
        /// <summary>
        /// The plan of that platform id, or null when the account's database does not hold it.
        /// </summary>
        public static MPlan GetViewModel(DBKey key, long campaignId)
        {
            List<MPlan> plans = new DShenmaTable<MPlan>(key, "Plan", "Planuuid", null).GetList(new List<SqlWhere>()
            {
                new SqlWhere() { ColumnName = "CampaignId", Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = campaignId }
            }, null);
            return plans.FirstOrDefault();
        }
    }
}
