/*
 * Holds static, process-wide state for a grid of analysis records: an ordered list of record keys
 * in BindingDataIndex, a key-to-column-position map, a default sort and filter, and three
 * callbacks the UI can assign. Each public method changes the key list and then raises
 * ProUpdateGridData, and sometimes ProClearMateInfo, so the subscriber can redraw. Every method
 * catches and logs its own exceptions, so callers never see a failure. Only GetBindingDataIndex,
 * which replaces the whole list, runs under lockkey.
 */
using System;
using System.Collections.Generic;
using Pro.Model;
using Pro.Common;
using Pro.Bll;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.Log;

namespace Pro.ProBiddingAd.Shenma
{
    /// <summary>
    /// 推广账户数据辅助类
    /// </summary>
    public class BiddingAnalyzesDataHelper
    {
        #region "1.字段、属性"

        /// <summary>
        /// 绑定数据列表
        /// </summary>
        public static DataIndexHelper BindingDataIndex = new DataIndexHelper();

        public static System.Action ProBindingGridData;
        public static System.Action ProClearMateInfo;
        /// <summary>
        /// Callbacks are assigned by the owner and may stay null; every invoker checks for null
        /// first, so an unset callback just skips that step.
        /// </summary>
        public static System.Action ProUpdateGridData;

        //记录数据源对应的列序号标记
        public static Dictionary<string, int> DicIndexPos = new Dictionary<string, int>();
        /// <summary>
        /// Monitor object for the lock in GetBindingDataIndex; because it is static, that method is
        /// serialized across all callers in the process.
        /// </summary>
        public static object lockkey = MyTools.NewGuid();

        public static DBKey SourceDBKey = new DBKey();



        /// <summary>
        /// Default ordering is descending on the column named by the enum member, since ToString on
        /// an enum yields its member name.
        /// </summary>
        private static List<SqlSort> sourceLoadSorts = new List<SqlSort>() {
            new SqlSort(){ ColumnName = ETask.item_weburl_md5t.ToString(), Order = Order.Desc},
        };
        /// <summary>
        /// The setter accepts null, and BindingDataClear stores null here, so readers must handle a
        /// null list rather than an empty one.
        /// </summary>
        public static List<SqlSort> SourceLoadSorts
        {
            get { return BiddingAnalyzesDataHelper.sourceLoadSorts; }
            set { BiddingAnalyzesDataHelper.sourceLoadSorts = value; }
        }

        /// <summary>
        /// Starts as null and is set back to null by BindingDataClear.
        /// </summary>
        private static List<SqlWhere> sourceWheres = null;
        public static List<SqlWhere> SourceWheres
        {
            get { return BiddingAnalyzesDataHelper.sourceWheres; }
            set { BiddingAnalyzesDataHelper.sourceWheres = value; }
        }




        #endregion

        #region "3.绑定datagrid、格式等"

        /// <summary>
        /// 清空数据源
        /// </summary>
        public static void BindingDataClear()
        {
            try
            {
                // Clearing does not restore the default sort list built above; after a clear,
                // SourceLoadSorts stays null until someone sets it again.
                SourceLoadSorts = null;
                SourceWheres = null;
                BindingDataIndex.Clear();
                if (BiddingAnalyzesDataHelper.ProClearMateInfo != null)
                {
                    BiddingAnalyzesDataHelper.ProClearMateInfo();
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataClear", ex);
            }
        }

        /// <summary>
        /// 绑定搜索的数据，第一次显示
        /// </summary>
        /// <param name="indexs">数据索引</param>
        public static void GetBindingDataIndex(List<string> indexs)
        {
            try
            {
                lock (lockkey)
                {
                    // Clearing first makes the list match indexs exactly, and AddLast keeps the
                    // input order, so ["a","b"] becomes a then b. If indexs is null, the foreach
                    // throws after the clear, leaving the list empty with no callbacks raised.
                    BindingDataIndex.Clear();
                    foreach (var ix in indexs)
                    {
                        BindingDataIndex.AddLast(ix);
                    }
                    // Match info is reset before the grid update, so the redraw runs against
                    // cleared state.
                    if (BiddingAnalyzesDataHelper.ProClearMateInfo != null)
                    {
                        BiddingAnalyzesDataHelper.ProClearMateInfo();
                    }
                    if (BiddingAnalyzesDataHelper.ProUpdateGridData != null)
                    {
                        BiddingAnalyzesDataHelper.ProUpdateGridData();
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("Begin GetBindingDataIndex", ex);
            }
        }

        public static void BindingDataAdd(DBKey key, List<string> uuids)
        {
            try
            {
                // New keys go in front of the existing ones, so fresh records show at the top of
                // the grid.
                BindingDataIndex.AddFirst(uuids);
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataAdd", ex);
            }
        }

        public static void BindingDataAddAndDelete(DBKey key, List<string> adduuids, List<string> deleteuuids)
        {
            try
            {
                BindingDataIndex.AddFirst(adduuids);

                foreach (var item in deleteuuids)
                {
                    // The key's cached column position is dropped along with the key, so
                    // DicIndexPos holds no entry for a record that is no longer listed.
                    BindingDataIndex.Remove(item);
                    int pos = 0;
                    if (DicIndexPos.TryGetValue(item, out pos))
                    {
                        DicIndexPos.Remove(item);
                    }
                }

                // The grid is refreshed once, after all additions and removals are applied, rather
                // than once per item.
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataAddAndDelete", ex);
            }
        }

        public static void BindingDataDelete(DBKey key, List<string> uuids)
        {
            try
            {
                foreach (var item in uuids)
                {
                    BindingDataIndex.Remove(item);
                    int pos = 0;
                    if (DicIndexPos.TryGetValue(item, out pos))
                    {
                        DicIndexPos.Remove(item);
                    }
                }
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataDelete", ex);
            }
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                // Only the callback is raised; the key argument is not read here.
                if (BiddingAnalyzesDataHelper.ProUpdateGridData != null)
                {
                    BiddingAnalyzesDataHelper.ProUpdateGridData();
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataUpdate", ex);
            }
        }

        #endregion
    }
}
