using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Model.Enum;
using static Pro.Bidding.Enum.BidEnum;
using FilterItem = MelriRio.Filter.FilterItem;
using FilterSign = MelriRio.Filter.FilterSign;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 列头筛选的选项与条件：各列可选的值（设备、出价状态、匹配方式……），以及把最近一次筛选（CurrentFilter）变成查询条件。
    /// </summary>
    public static class ColumnSearchManager
    {
        /// <summary>最近一次在列头上设的筛选。</summary>
        public static FilterItemCurrent CurrentFilter { get; set; }

        private static ObservableCollection<FilterItem> Source<T>(IEnumerable<T> values) where T : struct, Enum
        {
            ObservableCollection<FilterItem> items = new ObservableCollection<FilterItem>();
            foreach (T value in values)
                items.Add(new FilterItem { Id = items.Count, Text = value.GetAttachBinderData() ?? value.ToString(), Value = new object[] { Convert.ToInt32(value) } });
            return items;
        }

        private static ObservableCollection<FilterItem> Distinct<T>() where T : struct, Enum
        {
            return Source(Enum.GetValues(typeof(T)).Cast<T>().GroupBy(v => Convert.ToInt32(v)).Select(g => g.First()));
        }

        /// <summary>没有这一类值的列：只列出之前选过的值。</summary>
        private static ObservableCollection<FilterItem> Selected(List<FilterItem> selected)
        {
            return new ObservableCollection<FilterItem>(selected ?? new List<FilterItem>());
        }

        public static ObservableCollection<FilterItem> GetDeviceSource(List<FilterItem> selected) => Source(new[] { EDeviceType.PC, EDeviceType.Mobile });
        public static ObservableCollection<FilterItem> GetBidStatusSource(List<FilterItem> selected) => Distinct<EBiddingStatus>();
        public static ObservableCollection<FilterItem> GetBidKeywordStatusSource(List<FilterItem> selected) => Distinct<ShenmaEnum.OnlineStatus>();
        public static ObservableCollection<FilterItem> GetKeywordOnLineStatusSource(List<FilterItem> selected) => Distinct<ShenmaEnum.OnlineStatus>();
        public static ObservableCollection<FilterItem> GetKeywordPauseSource(List<FilterItem> selected) => Source(new[] { ShenmaEnum.PauseStatus.Normal, ShenmaEnum.PauseStatus.Pause });
        public static ObservableCollection<FilterItem> GetKeywordMathTypeSource(List<FilterItem> selected) => Distinct<ShenmaEnum.MatchType>();

        /// <summary>排名变动：上升、下降、不变。</summary>
        public static ObservableCollection<FilterItem> GetRankChangeSource(List<FilterItem> selected)
        {
            return new ObservableCollection<FilterItem>
            {
                new FilterItem { Id = 0, Text = "上升", Value = new object[] { 1 } },
                new FilterItem { Id = 1, Text = "下降", Value = new object[] { -1 } },
                new FilterItem { Id = 2, Text = "不变", Value = new object[] { 0 } }
            };
        }

        public static ObservableCollection<FilterItem> GetCreativeBaseStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetCreativeMonitorStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetCreativeStatusDescSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetSmallPortrayalStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetPlatformPlanStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetPlatformStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetPortrayalStatusSource(List<FilterItem> selected) => Selected(selected);

        /// <summary>文本列：之前输入过的文本。</summary>
        public static List<FilterItem> GetSrcFilterItems(List<FilterItem> selected) => new List<FilterItem>(selected ?? new List<FilterItem>());
        public static List<FilterItem> GetKeywordSource(List<FilterItem> selected) => GetSrcFilterItems(selected);

        /// <summary>文本列可用的比较：包含、不包含、等于、不等于。</summary>
        public static List<FilterSign> GetSrcFilterSigns(List<FilterItem> selected) => new List<FilterSign> { FilterSign.Like, FilterSign.NotLike, FilterSign.Equal, FilterSign.UnEqual };
        public static List<FilterSign> GetKeywordSignSource(List<FilterItem> selected) => GetSrcFilterSigns(selected);

        /// <summary>最近一次文本筛选的条件：列（columnName，未给出时为筛选的列）包含所输入的任一文本。</summary>
        public static List<SqlWhere> GetKeywordWhereList(string column, string columnName)
        {
            List<SqlWhere> wheres = new List<SqlWhere>();
            if (CurrentFilter == null || CurrentFilter.FilterItemList == null) return wheres;
            string name = string.IsNullOrEmpty(columnName) ? column : columnName;
            foreach (FilterItem item in CurrentFilter.FilterItemList)
            {
                string text = item.Text ?? Convert.ToString(item.Value);
                if (string.IsNullOrEmpty(text)) continue;
                wheres.Add(new SqlWhere { ColumnName = name, Search = SearchSign.Like, Value = text, Connection = ConnectionSign.Or });
            }
            return wheres;
        }

        /// <summary>最近一次设备筛选的条件：规则的设备为所选之一。</summary>
        public static List<SqlWhere> GetDeviceWhereList()
        {
            List<SqlWhere> wheres = new List<SqlWhere>();
            if (CurrentFilter == null || CurrentFilter.FilterItemList == null) return wheres;
            List<int> devices = new List<int>();
            foreach (FilterItem item in CurrentFilter.FilterItemList)
            {
                object[] values = item.Value as object[];
                if (values != null) devices.AddRange(values.Select(v => Convert.ToInt32(v)));
            }
            if (devices.Count > 0) wheres.Add(new SqlWhere { ColumnName = EBidKeywordRules.Device.ToString(), Search = SearchSign.In, Value = devices.ToArray(), Connection = ConnectionSign.And });
            return wheres;
        }
    }
}
