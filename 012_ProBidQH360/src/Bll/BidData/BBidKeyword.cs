using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 竞价关键词: the keyword table's reads and the index of the keyword grid (which keywords it
    /// shows, in which order, and which are selected).
    /// </summary>
    public partial class BBidKeyword : BBidKeywordBase
    {
        /// <summary>
        /// The keyword grid's rows, by keyword id.
        /// </summary>
        public static DataGridIndexHelper<long, BidKeywordDataGridDicData, BidKeywordDataGridIndexData<long>> BindingDataIndex =
            new DataGridIndexHelper<long, BidKeywordDataGridDicData, BidKeywordDataGridIndexData<long>>(ConvertToDicData, ConvertToIndexData);

        /// <summary>
        /// The selected keyword ids (value: grid position).
        /// </summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();

        /// <summary>
        /// Set by the keyword grid: reloads the rows it shows.
        /// </summary>
        public static Action GridUpdateData = null;

        /// <summary>
        /// Sets the mobile price ratio of the plans' keywords (the plans the platform changed), and their mobile price
        /// to the PC price times that ratio, as a price change stores it.
        /// </summary>
        public static bool UpdatePlanPriceRatio(DBKey key, List<long> planIds, double priceRatio, Pro.BidQH360.Enum.QH360Enum.PriceRatioType ratioType)
        {
            if (planIds == null || planIds.Count == 0) return true;
            List<MBidKeyword> keywords = GetList(key, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeyword.PlanID.ToString(), Search = SearchSign.In, Value = planIds.ToArray() } },
                null, null, null, EBidKeyword.KeywordID, EBidKeyword.PCPrice);
            if (keywords == null) return false;
            foreach (MBidKeyword keyword in keywords)
            {
                keyword.PriceRatio = priceRatio;
                keyword.PriceRatioType = ratioType;
                keyword.MobilePrice = (keyword.PCPrice * priceRatio).ToDoubleF2();
            }
            return Update(key, keywords);
        }

        /// <summary>
        /// Tells the keyword grid that the keyword table changed.
        /// </summary>
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        public static BidKeywordDataGridDicData ConvertToDicData(DataGridIndexDataBase<long> dataGridIndex)
        {
            BidKeywordDataGridDicData dic = new BidKeywordDataGridDicData();
            dic.ConvertToDataGridDicData(dataGridIndex as BidKeywordDataGridIndexData<long>);
            return dic;
        }

        public static BidKeywordDataGridIndexData<long> ConvertToIndexData(DBKey dbKey, long keywordId, long planId, long groupId)
        {
            return new BidKeywordDataGridIndexData<long>(dbKey, keywordId, planId, groupId);
        }

        /// <summary>
        /// The keywords with these ids (only the given columns read; all when none).
        /// </summary>
        public static List<MBidKeyword> GetList(DBKey key, List<long> keywordIds, params EBidKeyword[] columns)
        {
            if (keywordIds == null || keywordIds.Count == 0) return new List<MBidKeyword>();
            return GetList(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Connection = ConnectionSign.And, Search = SearchSign.In, Value = keywordIds.ToArray() }
            }, null, null, null, columns);
        }
    }
}
