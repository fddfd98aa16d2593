using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    public partial class BPlan
    {
        /// <summary>关键词（id 以文字给出）所在的计划；columns 为要读的列（空为全部，现按全部读）。</summary>
        public static List<MPlan> GetListByKeywordIds(DBKey key, List<string> keywordIds, params EPlan[] columns)
        {
            long id;
            long[] ids = (keywordIds ?? new List<string>()).Where(s => long.TryParse(s, out id)).Select(long.Parse).ToArray();
            return GetListByKeywordids(key, ids);
        }

        /// <summary>计划（id 以文字给出）。</summary>
        public static List<MPlan> GetListByPlanIds(DBKey key, List<string> planIds)
        {
            long id;
            return GetListByPlanIds(key, (planIds ?? new List<string>()).Where(s => long.TryParse(s, out id)).Select(long.Parse).ToArray());
        }
    }
}
