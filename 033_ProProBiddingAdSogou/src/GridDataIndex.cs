using System;
using System.Collections.Generic;
using Pro.Bll;
using Pro.Log;
using Pro.Model;

namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// The row index of one paged grid of the Sogou bidding pages: the keyword ids in display order, the selected rows'
    /// positions, and the grid hooks the page sets. Each page's helper derives from it with itself as TPage, so every
    /// page keeps its own index and hooks.
    /// </summary>
    public abstract class GridDataIndex<TPage>
    {
        /// <summary>The keyword ids the grid shows, in order.</summary>
        public static DataIndexHelper BindingDataIndex = new DataIndexHelper();

        /// <summary>Set by the page; an unset hook is skipped.</summary>
        public static Action ProBindingGridData;
        public static Action ProClearMateInfo;
        public static Action ProUpdateGridData;

        /// <summary>The selected rows: keyword id to row position (shared with the grid).</summary>
        public static Dictionary<string, int> DicIndexPos = new Dictionary<string, int>();

        private static readonly object lockkey = new object();

        /// <summary>
        /// Binds the rows of a new query: the index is rebuilt in the given order, then the grid is cleared and refreshed.
        /// </summary>
        public static void GetBindingDataIndex(List<string> indexs)
        {
            try
            {
                lock (lockkey)
                {
                    BindingDataIndex.Clear();
                    foreach (var ix in indexs)
                    {
                        BindingDataIndex.AddLast(ix);
                    }
                    if (ProClearMateInfo != null)
                    {
                        ProClearMateInfo();
                    }
                    if (ProUpdateGridData != null)
                    {
                        ProUpdateGridData();
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("GetBindingDataIndex", ex);
            }
        }

        /// <summary>
        /// Refreshes the grid after the selection or the rows changed (the key is not used).
        /// </summary>
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                if (ProUpdateGridData != null)
                {
                    ProUpdateGridData();
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("BindingDataUpdate", ex);
            }
        }
    }
}
