using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.DataGrid;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Model.Enum;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 关键词竞价列表的数据：列表显示的关键词（按序的索引，BindingDataIndex）、当前选中的关键词（SelectIndexDic）、
    /// 正在显示的行（缓存），以及按关键词读写的方法。列表只有一个，因此都是静态的。
    /// </summary>
    public partial class BBidKeyword : BBidKeywordBase
    {
        /// <summary>列表中的关键词，按显示的顺序。</summary>
        public static DataGridIndexHelper<long, BidKeywordDataGridDicData, BidKeywordDataGridIndexData<long>> BindingDataIndex =
            new DataGridIndexHelper<long, BidKeywordDataGridDicData, BidKeywordDataGridIndexData<long>>(ConvertToDicData, ConvertToIndexData);

        /// <summary>选中的关键词 → 它在列表中的位置。</summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();

        /// <summary>正在显示的行，按关键词。</summary>
        private static ConcurrentDictionary<long, MBidKeywordView> mCacheDictionary = new ConcurrentDictionary<long, MBidKeywordView>();

        private static readonly object lockkey = new object();

        /// <summary>列表要重新读出数据时调用（界面设置）。</summary>
        public static Action GridUpdateData;

        /// <summary>列表清空时调用（界面设置）。</summary>
        public static Action GridClearMateInfo;

        /// <summary>下次显示时要重新读出全部关键词。</summary>
        public static bool NeedReload = false;

        /// <summary>列表显示报表数据的列。</summary>
        public static bool IsShowReport = false;

        /// <summary>上次载入列表的筛选条件。</summary>
        public static List<SqlWhere> SourceWheres = null;

        public static BidKeywordDataGridDicData ConvertToDicData(BidKeywordDataGridIndexData<long> index)
        {
            BidKeywordDataGridDicData data = new BidKeywordDataGridDicData();
            data.ConvertToDataGridDicData(index);
            return data;
        }

        public static BidKeywordDataGridIndexData<long> ConvertToIndexData(DBKey key, long keywordId, long planId, long groupId)
        {
            return new BidKeywordDataGridIndexData<long>(key, keywordId, planId, groupId);
        }

        #region 基础功能
        public static List<MBidKeyword> GetList(DBKey dbKey, List<long> keywordIds, params EBidKeyword[] columns)
        {
            if (keywordIds == null || keywordIds.Count == 0) return new List<MBidKeyword>();
            List<SqlWhere> wheres = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() } };
            return GetList(dbKey, wheres, null, null, null, columns) ?? new List<MBidKeyword>();
        }

        public static MBidKeyword GetMKeyword(DBKey dbKey, long keywordId, params EBidKeyword[] columns)
        {
            List<MBidKeyword> list = GetList(dbKey, new List<long> { keywordId }, columns);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>推广组中文字相同的关键词（没有为 null）。</summary>
        public static MBidKeyword GetKeywordModel(DBKey dbKey, MGroup group, string keyword)
        {
            if (group == null || string.IsNullOrEmpty(keyword)) return null;
            List<SqlWhere> wheres = new List<SqlWhere>
            {
                new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidKeyword.GroupID.ToString(), Search = SearchSign.Equal, Value = group.GroupID },
                new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidKeyword.Keyword.ToString(), Search = SearchSign.Equal, Value = keyword }
            };
            List<MBidKeyword> list = GetList(dbKey, wheres);
            return list != null && list.Count > 0 ? list[0] : null;
        }

        /// <summary>关键词是否都在同一个计划下。</summary>
        public static bool GetPlanCount(DBKey key, List<long> keywordIds)
        {
            List<MBidKeyword> list = GetList(key, keywordIds, EBidKeyword.KeywordID, EBidKeyword.PlanID);
            return list.Count > 0 && list.Select(k => k.PlanID).Distinct().Count() == 1;
        }

        /// <summary>关键词的文字，按 id 的顺序。</summary>
        public static List<string> GetKeyword(DBKey dbKey, List<long> keywordIds)
        {
            return GetList(dbKey, keywordIds, EBidKeyword.KeywordID, EBidKeyword.Keyword).Select(k => k.Keyword).ToList();
        }

        /// <summary>把一个计划下全部关键词的降价比改为 priceRatio。</summary>
        public static bool UpdatePlanPriceRatio(DBKey dbKey, long planId, double priceRatio, ShenmaEnum.PriceRatioType ratioType)
        {
            if (dbKey == null || planId <= 0) return false;
            return Update(dbKey, new MBidKeyword { PriceRatio = priceRatio, PriceRatioType = ratioType },
                new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeyword.PlanID.ToString(), Search = SearchSign.Equal, Value = planId } });
        }

        /// <summary>
        /// 关键词与它们的竞价规则合成的列表行（按 id 的顺序，规则不存在的关键词也在内）。
        /// </summary>
        public static List<MBidKeywordView> GetKeywordViewList(DBKey dbKey, List<long> keywordIds)
        {
            List<MBidKeywordView> views = new List<MBidKeywordView>();
            if (dbKey == null || keywordIds == null || keywordIds.Count == 0) return views;
            Dictionary<long, MBidKeyword> keywords = GetList(dbKey, keywordIds).GroupBy(k => k.KeywordID).ToDictionary(g => g.Key, g => g.First());
            Dictionary<long, MBidKeywordRules> rules = (BBidKeywordRulesBase.GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() }
            }) ?? new List<MBidKeywordRules>()).GroupBy(r => r.KeyWordID).ToDictionary(g => g.Key, g => g.First());
            foreach (long id in keywordIds)
            {
                MBidKeyword keyword;
                if (!keywords.TryGetValue(id, out keyword)) continue;
                MBidKeywordRules rule;
                rules.TryGetValue(id, out rule);
                views.Add(MBidKeywordView.FromModels(keyword, rule));
            }
            return views;
        }
        #endregion

        #region 列表的载入与显示
        /// <summary>
        /// 读出账户中符合条件的关键词，按关键词 id 排成列表的索引，然后通知界面刷新。
        /// </summary>
        public static void LoadBindingDataIndex(DBKey key, List<SqlWhere> wheres)
        {
            lock (lockkey)
            {
                SourceWheres = wheres;
                BindingDataIndex.Clear();
                mCacheDictionary.Clear();
                SelectIndexDic.Clear();
                GridClearMateInfo?.Invoke();
                if (key != null && !string.IsNullOrEmpty(key.Key))
                {
                    List<MBidKeyword> keywords = GetList(key, wheres, new List<SqlSort> { new SqlSort { ColumnName = EBidKeyword.KeywordID.ToString(), Order = Order.Asc } }, null, null,
                        EBidKeyword.KeywordID, EBidKeyword.PlanID, EBidKeyword.GroupID) ?? new List<MBidKeyword>();
                    // 行带着关键词规则的标签组合（标签窗口据此勾选已有的标签）。
                    Dictionary<long, long> tabs = (BBidKeywordRulesBase.GetList(key, null, null, null, null, EBidKeywordRules.KeyWordID, EBidKeywordRules.Tabs) ?? new List<MBidKeywordRules>()).ToDictionary(r => r.KeyWordID, r => r.Tabs);
                    foreach (MBidKeyword keyword in keywords)
                    {
                        BidKeywordDataGridIndexData<long> index = ConvertToIndexData(key, keyword.KeywordID, keyword.PlanID, keyword.GroupID);
                        tabs.TryGetValue(keyword.KeywordID, out index.TabsIndex);
                        BindingDataIndex.AddLast(index);
                    }
                }
                NeedReload = false;
            }
            BindingDataUpdate(key);
        }

        /// <summary>通知界面重新读出显示的行。</summary>
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>清空列表。</summary>
        public static void BindingDataClear()
        {
            lock (lockkey)
            {
                SourceWheres = null;
                BindingDataIndex.Clear();
                mCacheDictionary.Clear();
                SelectIndexDic.Clear();
            }
            GridClearMateInfo?.Invoke();
            GridUpdateData?.Invoke();
        }

        /// <summary>列表中第 start 行起的 count 行。</summary>
        public static ObservableCollection<object> LoadDataByPost(int start, int count)
        {
            ObservableCollection<object> rows = new ObservableCollection<object>();
            try
            {
                int total = BindingDataIndex.GetCount();
                if (start < 0 || start >= total || count <= 0) return rows;
                int end = Math.Min(total, start + count) - 1;
                List<long> ids = BindingDataIndex[start, end];
                mCacheDictionary.Clear();
                foreach (MBidKeywordView view in GetKeywordViewList(BindingDataIndex.indexKey, ids))
                {
                    mCacheDictionary[view.KeywordID] = view;
                    rows.Add(view);
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
            return rows;
        }

        /// <summary>正在显示的一行（不在显示中为 null）。</summary>
        public static MBidKeywordView GetDisplayData(long keywordId)
        {
            MBidKeywordView view;
            return mCacheDictionary.TryGetValue(keywordId, out view) ? view : null;
        }

        /// <summary>正在显示的行。</summary>
        public static ConcurrentDictionary<long, MBidKeywordView> GetCurrDisplayDataDic()
        {
            return mCacheDictionary;
        }
        #endregion
    }
}
