using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Enum;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 列头筛选与筛选模板的选项：各列可选的值（设备、调价状态、关键词状态、匹配方式……）。
    /// 每项的 Id 为它在列表中的位置，Value 为它代表的值（object[]）。
    /// </summary>
    public static class ColumnSearchManager
    {
        private static ObservableCollection<FilterItem> Source<T>(IEnumerable<T> values, List<FilterItem> selected) where T : struct, System.Enum
        {
            ObservableCollection<FilterItem> items = new ObservableCollection<FilterItem>();
            foreach (T value in values)
            {
                var item = new FilterItem { Id = items.Count, Text = value.GetAttachBinderData() ?? value.ToString(), Value = new object[] { Convert.ToInt64(value) } };
                // 恢复之前勾选的值
                if (selected != null && selected.Exists(s => s.Id == item.Id && s.Check))
                    item.Check = true;
                items.Add(item);
            }
            return items;
        }

        /// <summary>一个枚举的各个值（同值的别名只取一次）。</summary>
        private static ObservableCollection<FilterItem> Distinct<T>(List<FilterItem> selected) where T : struct, System.Enum
        {
            return Source(System.Enum.GetValues(typeof(T)).Cast<T>().GroupBy(v => Convert.ToInt64(v)).Select(g => g.First()), selected);
        }

        /// <summary>本地表中没有这一类值的列：只列出之前选过的值。</summary>
        private static ObservableCollection<FilterItem> Selected(List<FilterItem> selected)
        {
            return new ObservableCollection<FilterItem>(selected ?? new List<FilterItem>());
        }

        public static ObservableCollection<FilterItem> GetDeviceSource(List<FilterItem> selected) => Source(new[] { EDeviceType.PC, EDeviceType.Mobile }, selected);

        public static ObservableCollection<FilterItem> GetBidStatusSource(List<FilterItem> selected) => Distinct<EBiddingStatus>(selected);

        public static ObservableCollection<FilterItem> GetKeywordOnLineStatusSource(List<FilterItem> selected) => Distinct<EKeywordOnlineStatus>(selected);

        public static ObservableCollection<FilterItem> GetKeywordPauseSource(List<FilterItem> selected) => Source(new[] { QH360Enum.PauseStatus.Online, QH360Enum.PauseStatus.Pause }, selected);

        public static ObservableCollection<FilterItem> GetKeywordMathTypeSource(List<FilterItem> selected) => Source(new[] { QH360Enum.MatchType.Exact, QH360Enum.MatchType.Phrase, QH360Enum.MatchType.Broad }, selected);

        /// <summary>排名变动：上升、下降、不变。</summary>
        public static ObservableCollection<FilterItem> GetRankChangeSource(List<FilterItem> selected)
        {
            var items = new ObservableCollection<FilterItem>
            {
                new FilterItem { Id = 0, Text = "上升", Value = new object[] { 1 } },
                new FilterItem { Id = 1, Text = "下降", Value = new object[] { -1 } },
                new FilterItem { Id = 2, Text = "不变", Value = new object[] { 0 } }
            };
            foreach (var item in items)
                item.Check = selected != null && selected.Exists(s => s.Id == item.Id && s.Check);
            return items;
        }

        // The template search's remaining enum columns (keyword status, rank class/online/status,
        // traffic, network traffic, limit status, rank schedule) hold no such values in the 360
        // tables: they list only what was chosen before.
        public static ObservableCollection<FilterItem> GetKeywordStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetRankClassSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetRankOnlineSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetRankStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetPlanTrafficSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetPlanNetworkTrafficSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetPlanLimitStatusSource(List<FilterItem> selected) => Selected(selected);
        public static ObservableCollection<FilterItem> GetRankScheduleSource(List<FilterItem> selected) => Selected(selected);

        /// <summary>最近一次在列头上设的筛选（备份明细窗口的列头筛选）。</summary>
        public static Pro.BidQH360.Client.BidKeyword.FilterItemCurrent CurrentFilter { get; set; }

        /// <summary>文本列：只列出之前输入的文本。</summary>
        public static List<FilterItem> GetKeywordSource(List<FilterItem> selected) => new List<FilterItem>(selected ?? new List<FilterItem>());

        /// <summary>文本列可用的比较：包含、不包含、等于、不等于。</summary>
        public static List<ExControls.UserControls.Filter.FilterSign> GetKeywordSign(List<FilterItem> selected) => new List<ExControls.UserControls.Filter.FilterSign>
        {
            ExControls.UserControls.Filter.FilterSign.Like, ExControls.UserControls.Filter.FilterSign.NotLike,
            ExControls.UserControls.Filter.FilterSign.Equal, ExControls.UserControls.Filter.FilterSign.UnEqual
        };

        public static List<ExControls.UserControls.Filter.FilterSign> GetFilterSignSource(List<FilterItem> selected) => GetKeywordSign(selected);

        /// <summary>最近一次文本筛选的条件：列 column 包含所输入的任一文本。</summary>
        public static List<Pro.BidSqlite.SqlWhere> GetKeywordWhereList(string column)
        {
            List<Pro.BidSqlite.SqlWhere> wheres = new List<Pro.BidSqlite.SqlWhere>();
            if (CurrentFilter == null || CurrentFilter.FilterItemList == null) return wheres;
            foreach (FilterItem item in CurrentFilter.FilterItemList)
            {
                string text = item.Text ?? Convert.ToString(item.Value);
                if (string.IsNullOrEmpty(text)) continue;
                wheres.Add(new Pro.BidSqlite.SqlWhere { ColumnName = column, Search = Pro.BidSqlite.SearchSign.Like, Value = text, Connection = Pro.BidSqlite.ConnectionSign.Or });
            }
            return wheres;
        }

        /// <summary>最近一次设备筛选的条件：规则的设备为所选之一。</summary>
        public static List<Pro.BidSqlite.SqlWhere> GetDeviceWhereList()
        {
            List<Pro.BidSqlite.SqlWhere> wheres = new List<Pro.BidSqlite.SqlWhere>();
            if (CurrentFilter == null || CurrentFilter.FilterItemList == null) return wheres;
            List<int> devices = new List<int>();
            foreach (FilterItem item in CurrentFilter.FilterItemList)
            {
                object[] values = item.Value as object[];
                if (values != null) devices.AddRange(values.Select(v => Convert.ToInt32(v)));
            }
            if (devices.Count > 0) wheres.Add(new Pro.BidSqlite.SqlWhere { ColumnName = Pro.BidQH360.Model.BidData.ColumnName.EBidKeywordRules.Device.ToString(), Search = Pro.BidSqlite.SearchSign.In, Value = devices.ToArray(), Connection = Pro.BidSqlite.ConnectionSign.And });
            return wheres;
        }
    }
}
