/*
 * Reads the detail rows of one price backup, either as display items for a bound list or as a
 * lookup by keyword id. Both methods filter on Backupuuid with equality and rely on the base
 * GetList. Neither catches exceptions, so read errors reach the caller.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// KPriceBackupDetail写入数据库方法，可以被View层调用
    /// </summary> 

    public class BKPriceBackupDetail : BKPriceBackupDetailBase
    {
        /// <summary>
        /// 获取备份详情列表
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="where"></param>
        /// <param name="msort"></param>
        /// <returns></returns>
        public static ObservableCollection<MKPriceBackupDetailItem> GetDetaillList(DBKey key, string backupuuid, SqlWhere @where = null, SqlSort msort = null)
        {
            // The backup filter always comes first; an optional caller condition is appended after
            // it with AND semantics set by its own Connection.
            SqlWhere m = new SqlWhere();
            m.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            m.Value = backupuuid;
            m.Search = SearchSign.Equal;
            m.Connection = ConnectionSign.AndAlso;

            List<SqlWhere> listwhere = new List<SqlWhere>();
            listwhere.Add(m);
            if (where != null)
                listwhere.Add(where);


            // Without a caller sort the rows are ordered by Keyword using Order.Zoom.
            if (msort == null)
            {
                msort = new SqlSort();
                msort.ColumnName = ColumnName.EKPriceBackupDetail.Keyword.ToString();
                msort.Order = Order.Zoom;
            }

            List<MKPriceBackupDetail> listpbd = GetList(key, listwhere, new List<SqlSort>() { msort });

            // A null or empty result gives an empty collection, so callers never receive null from
            // this method.
            if (listpbd == null || !(listpbd.Count > 0)) return new ObservableCollection<MKPriceBackupDetailItem>();
            ObservableCollection<MKPriceBackupDetailItem> omk = new ObservableCollection<MKPriceBackupDetailItem>();
            foreach (MKPriceBackupDetail rep in listpbd)
            {
                MKPriceBackupDetailItem mkitem = new MKPriceBackupDetailItem() { Backupuuid = rep.Backupuuid, GroupName = rep.GroupName, Keyword = rep.Keyword, IsSelected = true, KeywordID = rep.KeywordID, MBPrice = rep.MBPrice.ToDoubleF2(), PCPrice = rep.PCPrice.ToDoubleF2(), PlanName = rep.PlanName, PriceRatio = (rep.PriceRatio * 100).ToString("0.00") + "%" };
                omk.Add(mkitem);
            }
            return omk;
        }
        /// <summary>
        /// 获取备份详情字典
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="listKeywordIds"></param>
        /// <returns></returns>
        public static Dictionary<long, MKPriceBackupDetail> GetDetaillDic(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            Dictionary<long, MKPriceBackupDetail> dicmk = new Dictionary<long, MKPriceBackupDetail>();
            //筛选条件
            List<SqlWhere> listwhere = new List<SqlWhere>();
            SqlWhere m = new SqlWhere();
            m.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            m.Value = backupuuid;
            m.Search = SearchSign.Equal;
            m.Connection = ConnectionSign.AndAlso;
            listwhere.Add(m);

            m = new SqlWhere();
            m.ColumnName = ColumnName.EKPriceBackupDetail.KeywordID.ToString();
            // Keyword ids are matched with IN together with the backup id; a null listKeywordIds
            // throws at ToArray, and nothing here catches it.
            m.Value = listKeywordIds.ToArray();
            m.Search = SearchSign.In;
            m.Connection = ConnectionSign.AndAlso;
            listwhere.Add(m);
            //获得列表
            List<MKPriceBackupDetail> listpbd = GetList(key, listwhere);

            if (listpbd != null && listpbd.Count > 0)
            {

                foreach (MKPriceBackupDetail rep in listpbd)
                {
                    // Keyed by KeywordID, so if two rows share an id the later one wins; when
                    // nothing matches, the empty dictionary is returned rather than null.
                    dicmk[rep.KeywordID] = rep;
                }
            }

            return dicmk;
        }
    }
}
