/*
 * Reads and deletes rank-average rows keyed by keyword, device and region, and decides whether a
 * bidding task's recent log supports keeping its rank-average data. Validate reads the task's bid
 * log from a SQLite database whose key is the main key plus a model suffix. It checks log size,
 * price stability, zero history prices and price-versus-position ordering. On any failed check it
 * removes every rank-average row whose FinishTaskuuid matches the task. HasInconformityData does
 * the ordering check against the prices seen so far, and ASynDeleteMemoryByTask issues the
 * task-scoped delete through the base class's list-based AsynDelete.
 */
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.BidTaskRecord;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidTaskRecord;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;
namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// 写入出价台账B表方法，可以被View层调用
    /// </summary> 
    public partial class BBidRankMemory : BBidRankMemoryBase
    {
        /// <summary>
        /// 得到对象。
        /// </summary>
        /// <returns></returns>
        public static MBidRankMemory GetMBidRankMemory(DBKey key, long keywordid, int device, int Region)
        {
            // The three conditions are joined with AND and all use equality, so a row matches only
            // when keyword id, device and region all agree; the first row returned is used and any
            // extra matches are ignored. Any exception is logged with message 10035 and turned
            // into null, so null means either no row or a failed read.
            try
            {
                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.ColumnName = ColumnName.EBidRankMemory.KeywordId.ToString();
                where.Value = keywordid;
                where.Connection = ConnectionSign.AndAlso;
                where.Search = SearchSign.Equal;
                listWhere.Add(where);

                where = new SqlWhere();
                where.ColumnName = ColumnName.EBidRankMemory.Device.ToString();
                where.Connection = ConnectionSign.AndAlso;//and
                where.Value = device;
                where.Search = SearchSign.Equal;
                listWhere.Add(where);

                where = new SqlWhere();
                where.ColumnName = ColumnName.EBidRankMemory.Region.ToString();
                where.Connection = ConnectionSign.AndAlso;
                where.Value = Region;
                where.Search = SearchSign.Equal;
                listWhere.Add(where);

                List<MBidRankMemory> listm = GetList(key, listWhere, null, null, null);
                if (listm.Count > 0)
                    return listm[0];
                //其他情况返回NULL
                return null;
            }
            catch (Exception exp)
            {
                BidSogouLog.Bll.Print.Error(Pro.Bidding.Enum.BidMessageHelper.FormatMessage(10035), exp);
                return null;
            }
        }
        /// <summary>
        /// 异步删除。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="keywordid"></param>
        /// <param name="device"></param>
        /// <param name="Region"></param>
        public static void AsynDelete(DBKey key, long keywordid, int device, int Region)
        {
            // Builds the same three AND-equality conditions as GetMBidRankMemory and hands them to
            // the base AsynDelete; failures are logged with message 10036 and are not reported to
            // the caller.
            try
            {
                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.ColumnName = ColumnName.EBidRankMemory.KeywordId.ToString();
                where.Value = keywordid;
                where.Connection = ConnectionSign.AndAlso;
                where.Search = SearchSign.Equal;
                listWhere.Add(where);

                where = new SqlWhere();
                where.ColumnName = ColumnName.EBidRankMemory.Device.ToString();
                where.Connection = ConnectionSign.AndAlso;//and
                where.Value = device;
                where.Search = SearchSign.Equal;
                listWhere.Add(where);

                where = new SqlWhere();
                where.ColumnName = ColumnName.EBidRankMemory.Region.ToString();
                where.Connection = ConnectionSign.AndAlso;
                where.Value = Region;
                where.Search = SearchSign.Equal;
                listWhere.Add(where);

                AsynDelete(key, listWhere);
            }
            catch (Exception exp)
            {
                BidSogouLog.Bll.Print.Error(Pro.Bidding.Enum.BidMessageHelper.FormatMessage(10036), exp);

            }
        }

        /// <summary>
        /// 判断历史均价是否正常。
        /// 出价记录不符合构建均价的条件时，删除该任务的排名均价数据。
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="taskuuid"></param>
        /// <param name="mRule"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        internal static bool Validate(DBKey dbkey, string taskuuid, MAdPostion mRule, string model)
        {
            // Returns true only when the log passes every check; each false after the empty-task
            // check is preceded by a delete of the task's rank-average rows, while an exception is
            // logged with message 10062 and returns false without deleting.
            try
            {
                //如果任务号为空，无法关联，跳过
                if (string.IsNullOrEmpty(taskuuid))
                    return false;//不删除，
                //创建
                DBKey dbkeylog = new DBKey() { Type = DBType.SQLite, Key = dbkey.Key + model };
                // A rule with no position, or one asking for Top position at ranking 1, is treated
                // as unsuitable for an average, so its data is removed.
                if (!mRule.IsHavePostion || (mRule.IsHavePostion && mRule.Postion == Bidding.Enum.BidEnum.EPostionType.Top && mRule.Ranking == 1))
                {
                    //删除掉该任务的排名均价
                    ASynDeleteMemoryByTask(dbkey, taskuuid);
                    return false;
                }

                //取出最近的出价记录
                List<MTaskRecordLog> listlog = BTaskRecordLog.GetTaskLog(taskuuid, dbkeylog);
                //出价记录过少或者过多，那么，他不合适当一个稳定出价记录，也不合适构造均价，删除记录
                if (listlog == null || listlog.Count <= 3 || listlog.Count >= 15)
                {
                    BidSogouLog.Bll.Print.Error("出价记录过少或者过多" + taskuuid);
                    ASynDeleteMemoryByTask(dbkey, taskuuid);
                    return false;
                }

                int lastindex = listlog.Count - 1;
                //如果起价和最新价格不一样，可能是中间有手动修改的情况
                if (listlog[0].CurrentPrice.ToDecimailF2() != listlog[lastindex].CurrentPrice.ToDecimailF2())
                {
                    ASynDeleteMemoryByTask(dbkey, taskuuid);
                    return false;
                }

                //最近出价的一个记录
                MAdPostion mCurrentPosion = new MAdPostion()
                {
                    Postion = (Bidding.Enum.BidEnum.EPostionType)listlog[lastindex].CurrentPostion,
                    Price = listlog[lastindex].CurrentPrice.ToDecimailF2(),
                    Ranking = listlog[lastindex].CurrentRank
                };
                //当前规则
                MBidKeywordRules mRuleCurrent = BBidKeywordRules.GetMRule(dbkey, listlog[lastindex].KeywordId);
                MAdPostion mrule = new MAdPostion()
                {
                    Postion = mRuleCurrent.CurrentPostion,
                    Price = listlog[lastindex].CurrentPrice.ToDecimailF2(),
                    Ranking = listlog[lastindex].CurrentRank
                };

                // hisprice counts entries whose history price converts to 0; one such entry is
                // allowed, and the second causes rejection inside the loop before that entry is
                // compared.
                int hisprice = 0;
                Dictionary<decimal, MAdPostion> dicprice = new Dictionary<decimal, MAdPostion>();
                foreach (MTaskRecordLog log in listlog)
                {
                    if (log.HistoryPrice.ToDecimailF2() == 0)
                        hisprice++;
                    //历史价格为0的记录超过一条，非法，所以抛弃
                    if (hisprice > 1)
                    {
                        ASynDeleteMemoryByTask(dbkey, taskuuid);
                        return false;
                    }
                    //每条记录创建一个位置实体
                    MAdPostion mResult = new MAdPostion()
                    {
                        Postion = (Bidding.Enum.BidEnum.EPostionType)log.CurrentPostion,
                        Price = log.CurrentPrice.ToDecimailF2(),
                        Ranking = log.CurrentRank
                    };
                    // Each entry is checked against all earlier distinct prices before being
                    // stored; a later entry with an already seen price replaces the stored
                    // position for that price, so only the latest position per price is compared
                    // with later entries.
                    if (HasInconformityData(mResult, dicprice))
                    {
                        ASynDeleteMemoryByTask(dbkey, taskuuid);
                        return false;
                    }
                    dicprice[log.CurrentPrice.ToDecimailF2()] = mResult;
                }
                return true;
            }
            catch (Exception exp)
            {
                BidSogouLog.Bll.Print.Error(Pro.Bidding.Enum.BidMessageHelper.FormatMessage(10062), exp);
                return false;
            }
        }
        /// <summary>
        /// 数据冲突。
        /// </summary>
        /// <param name="mResult"></param>
        /// <param name="dicprice"></param>
        /// <returns></returns>
        private static bool HasInconformityData(MAdPostion mResult, Dictionary<decimal, MAdPostion> dicprice)
        {
            foreach (var key in dicprice)
            {
                // A conflict is a higher price with ComparePostion below zero, or a lower price
                // with ComparePostion above zero, against any stored entry; for example stored
                // price 1.50 and new price 2.00 with ComparePostion returning -1 is a conflict.
                // Equal prices never conflict, and an empty dictionary always yields false.
                if (mResult.Price > key.Key && mResult.ComparePostion(dicprice[key.Key]) < 0)
                {
                    return true;
                }
                else if (mResult.Price < key.Key && mResult.ComparePostion(dicprice[key.Key]) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 通过任务Id删除
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="taskuuid"></param>
        private static void ASynDeleteMemoryByTask(DBKey dbkey, string taskuuid)
        {
            List<SqlWhere> where = new List<SqlWhere>();
            SqlWhere where1 = new SqlWhere();
            // Only FinishTaskuuid is matched, so every rank-average row recorded for the task is
            // removed regardless of keyword, device or region.
            where1.ColumnName = ColumnName.EBidRankMemory.FinishTaskuuid.ToString();
            where1.Value = taskuuid;
            where1.Connection = ConnectionSign.AndAlso;
            where1.Search = SearchSign.Equal;
            where.Add(where1);
            AsynDelete(dbkey, where);
        }
    }
}
