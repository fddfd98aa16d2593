/*
 * Builds trial bid prices around a current price and simulates the price moves from a keyword's
 * current position toward a stop price. getBidStepPrice clamps a ±30% band to the bid limits and
 * hands it to GetDynamicAdPrice, which picks the band ends, their midpoints to the current price,
 * and the current price itself. getLogDetails asks getDynamicDetModelOfMaxPrice for a final nudge
 * size and getTargetMarkModel for a first step size. It then chains MRecordLog entries through
 * getLogModel, with each entry pointing back at the previous simulated position. The class holds
 * no state, so calls are independent of each other.
 */
using Pro.Bidding.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Pro.Bidding.Enum;
using Pro.Bidding.Common;
using Pro.Common;
using Pro.Bidding.Model.Algorithm;
namespace Pro.Bidding.BidHandler
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;
    /// <summary>
    /// 处理
    /// 分析每次出价之后的排名前后
    /// </summary>
    public class BidAdNotBid
    {


        /// <summary>
        /// 获取wap抓取价格步骤
        /// </summary>
        /// <returns></returns>
        public List<decimal> getBidStepPrice(decimal curPrice, decimal minbid, decimal maxbid)
        {
            decimal downPrice = 0;
            decimal upPrice = 0;

            decimal temp = 0;

            // Limits given in reverse order are swapped rather than rejected, so (2, 0.5) acts as
            // (0.5, 2).
            if (minbid > maxbid)
            {
                temp = maxbid;
                maxbid = minbid;
                minbid = temp;
            }
            // A price outside the limits yields an empty list, the same result a band too narrow
            // to step in produces.
            if (curPrice > maxbid || curPrice < minbid)
            {
                return new List<decimal>();
            }
            // Example: current 1.00 with limits 0.5 and 2 gives a band of 0.70 to 1.30, and with
            // an upper limit of 1.2 the top is clamped to 1.20. A current price of zero collapses
            // both ends to zero and produces an empty list.
            upPrice = curPrice + curPrice * (decimal)0.3;
            downPrice = curPrice - curPrice * (decimal)0.3;
            if (upPrice > maxbid) upPrice = maxbid;
            if (downPrice < minbid) downPrice = minbid;

            return GetDynamicAdPrice(curPrice, downPrice, upPrice);
        }

        /// <summary>
        /// Returns prices in insertion order, not sorted: for 1.00 within 0.70..1.30 it gives 1.30,
        /// 1.15, 0.70, 0.85, 1.00. A side is skipped when its end lies less than 0.02 from the
        /// current price, so a price sitting at the top limit only gets the lower pair.
        /// </summary>
        private List<decimal> GetDynamicAdPrice(decimal currPrice, decimal downPrice, decimal upPrice)
        {
            //先检测curPrice与upPrice、downPrice对应洼头小于0.02则需要转换
            decimal minStep = (decimal)0.02;
            List<decimal> listRes = new List<decimal>();
            if (upPrice - currPrice >= minStep)
            {
                listRes.Add(upPrice);
                listRes.Add(upPrice - (upPrice - currPrice) / 2);
            }
            if (currPrice - downPrice >= minStep)
            {
                listRes.Add(downPrice);
                listRes.Add(currPrice - (currPrice - downPrice) / 2);
            }
            // When neither side is wide enough, the current price is not added either, so the
            // caller gets nothing to try.
            if (listRes.Count <= 0)
                return listRes;
            if (!listRes.Contains(currPrice))
                listRes.Add(currPrice);
            return listRes;
        }



        /// <summary>
        /// Fills mRecordLogs with the simulated moves from firstPostion to stopPrice and returns
        /// whether firstPostion already meets the rule's target range. The list is created before
        /// the try block, so an exception still leaves the caller a non-null list holding whatever
        /// was added before the failure, with status Fail. Equal prices add no entries at all.
        /// </summary>
        public BidEnum.ECompleteStatus getLogDetails(decimal stopPrice, MAdPostion firstPostion, MBidRunTask runTask, out List<Model.Algorithm.MRecordLog> mRecordLogs)
        {
            mRecordLogs = new List<Model.Algorithm.MRecordLog>();
            BidEnum.ECompleteStatus mStatus = BidEnum.ECompleteStatus.Fail;
            try
            {
                decimal endmaxBid = getDynamicDetModelOfMaxPrice(stopPrice, firstPostion.Price, runTask.Rule.MaxBid, runTask.Rule.BidEstimateMode);
                // Example: a first price of 1.50, a stop of 1.00 and a nudge of 0.2 give a step of
                // 0.25, so the downward chain is 1.50, 1.25, 1.00, then 0.80 if that lies above
                // MinBid.
                decimal firstMaxBid = getTargetMarkModel(firstPostion.Price, stopPrice, endmaxBid);
                //1.无论如何都须从当前排名降到出价价格
                if (firstPostion.Price > stopPrice)
                {
                    // The starting entry has no history, so getLogModel records its difference as
                    // zero.
                    MRecordLog mRecord = getLogModel(runTask, firstPostion, null);
                    mRecordLogs.Add(mRecord);

                    decimal downMark = firstPostion.Price - firstMaxBid;
                    MAdPostion mMeAdPostionItem1 = firstPostion.Copy();
                    mMeAdPostionItem1.Price = downMark;

                    MRecordLog secRecord = getLogModel(runTask, mMeAdPostionItem1, firstPostion);

                    mRecordLogs.Add(secRecord);


                    MAdPostion mMeAdPostionItem2 = mMeAdPostionItem1.Copy();
                    mMeAdPostionItem2.Price = stopPrice;
                    secRecord = getLogModel(runTask, mMeAdPostionItem2, mMeAdPostionItem1);
                    mRecordLogs.Add(secRecord);

                    //如果出价还有一点低+创见可以再涨一下为了避免过多的头寸 开区间 未来继续看能否优化减少头寸的问题
                    MAdPostion endMark = firstPostion.Copy();
                    // The final nudge keeps the first position's ranking but clears the position
                    // type.
                    endMark.Postion = BidEnum.EPostionType.None;

                    //到达投标区间下限,相差不大即可
                    endMark.Price = stopPrice - endmaxBid;
                    if (endMark.Price > runTask.Rule.MinBid)
                    {
                        MRecordLog entItemRecord = getLogModel(runTask, endMark, mMeAdPostionItem2);
                        mRecordLogs.Add(entItemRecord);
                    }
                }
                else if (firstPostion.Price < stopPrice)
                {
                    //1.0要先接近底部，再开始上涨[这里有爬虫抓取的问题，不可能那么快的上涨]
                    MAdPostion bidMark = firstPostion.Copy();
                    bidMark.Postion = BidEnum.EPostionType.None;
                    bidMark.Ranking = 0;
                    MRecordLog firstRecord = getLogModel(runTask, bidMark, null);
                    mRecordLogs.Add(firstRecord);

                    decimal UpMark = firstPostion.Price + firstMaxBid;
                    MAdPostion mItem1 = bidMark.Copy();
                    mItem1.Price = UpMark;
                    MRecordLog secRecord = getLogModel(runTask, mItem1, bidMark);
                    mRecordLogs.Add(secRecord);

                    MAdPostion mItem2 = firstPostion.Copy();
                    mItem2.Price = stopPrice;
                    MRecordLog lastrecord = getLogModel(runTask, mItem2, mItem1);
                    mRecordLogs.Add(lastrecord);

                    //如果出价还有一点低+创见可以再涨一下
                    MAdPostion endMark = firstPostion.Copy();
                    endMark.Price = stopPrice + endmaxBid;
                    // The nudge above the stop price is logged only while it stays strictly below
                    // MaxBid, mirroring the strict MinBid check on the way down.
                    if (endMark.Price < runTask.Rule.MaxBid)
                    {
                        MRecordLog mrecord = getLogModel(runTask, endMark, mItem2);
                        mRecordLogs.Add(mrecord);
                    }
                }
                //同时满足这两个条件，8，8，说明已经达到成功
                if (firstPostion.ComparePostion(runTask.Rule.RuleMinTargetPostion) == 0
                    || (firstPostion.ComparePostion(runTask.Rule.RuleMinTargetPostion) > 0
                    && firstPostion.ComparePostion(runTask.Rule.RuleMaxTargetPostion) <= 0))
                    mStatus = BidEnum.ECompleteStatus.Succeed;
                // The status check above looks only at firstPostion against the rule's target
                // positions, not at the simulated entries. Under the OptimalRanking strategy the
                // result is replaced with MaxBidBestRank whatever that check found.
                if (runTask.Rule.Strategy == BidEnum.EBiddingRulesStrategy.OptimalRanking)
                    mStatus = BidEnum.ECompleteStatus.MaxBidBestRank;
            }
            catch (Exception e)
            {
                mStatus = BidEnum.ECompleteStatus.Fail;
                BiddingLog.Common.Print.Error("获取分布图存储过程出错", e);
            }
            return mStatus;
        }



        /// <summary>
        /// Builds one log entry for the current simulated position. DValue is history price minus
        /// current price: positive for a step down, negative for a step up, and zero when there is
        /// no history. Each call stamps the local time and a new id from MyTools.NewGuid.
        /// </summary>
        private MRecordLog getLogModel(MBidRunTask mBidRunTask, Model.MAdPostion mMeAdPostionItem1, MAdPostion mAdPostionHistory)
        {
            BidEnum.EPostionType HistoryPostion = BidEnum.EPostionType.Unknow;
            decimal DValue = 0;
            decimal HistoryPrice = 0;
            int HistoryRank = 0;
            if (mAdPostionHistory != null)
            {
                DValue = mAdPostionHistory.Price - mMeAdPostionItem1.Price;
                HistoryPostion = mAdPostionHistory.Postion;
                HistoryPrice = mAdPostionHistory.Price;
                HistoryRank = mAdPostionHistory.Ranking;
            }

            MRecordLog mRlog = new MRecordLog()
            {
                Taskuuid = "",
                Biddinguuid = "",
                AccountId = mBidRunTask.Rule.AccountId,
                CreateTime = DateTime.Now,
                CurrentPostion = mMeAdPostionItem1.Postion,
                CurrentPrice = mMeAdPostionItem1.Price,
                CurrentRank = mMeAdPostionItem1.Ranking,
                DValue = DValue,
                HistoryPostion = HistoryPostion,
                HistoryPrice = HistoryPrice,
                HistoryRank = HistoryRank,
                KeywordId = mBidRunTask.Rule.KeywordId,
                Loguuid = MyTools.NewGuid(),
            };
            return mRlog;
        }


        /// <summary>
        /// Supplies the size of the final nudge past the stop price that getLogDetails logs; it
        /// returns 0.2 for every input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal getDynamicDetModelOfMaxPrice(decimal targePrice, decimal localPrice, decimal maxbid, BidEnum.EEnableEstimate estimateEnum)
        {
            decimal endmaxBid = (decimal)0.2;
            if (endmaxBid <= 0)
            {
                endmaxBid = (decimal)0.2;
            }
            else
                return endmaxBid;
            endmaxBid = targePrice - localPrice;
            endmaxBid = Math.Abs(endmaxBid);
            if (endmaxBid >= maxbid)
            {
                endmaxBid = maxbid;
            }
            switch (estimateEnum)
            {
                case BidEnum.EEnableEstimate.EconomyPriority:
                    endmaxBid *= (decimal)0.05;
                    endmaxBid = Math.Round(endmaxBid, 2);

                    if (endmaxBid < (decimal)0.1)
                        endmaxBid = 0.1m;
                    break;
                case BidEnum.EEnableEstimate.AvgPriority:
                    endmaxBid *= (decimal)0.15;
                    endmaxBid = Math.Round(endmaxBid, 2);

                    if (endmaxBid < (decimal)0.2)
                        endmaxBid = (decimal)0.2;
                    break;
                case BidEnum.EEnableEstimate.FastPriority:
                    endmaxBid *= (decimal)0.3;
                    endmaxBid = Math.Round(endmaxBid, 2);

                    if (endmaxBid < (decimal)0.2)
                        endmaxBid = (decimal)0.2;
                    break;
            }
            return endmaxBid;
        }

        /// <summary>
        /// Returns the absolute gap between local and target when it is no larger than endMark,
        /// otherwise half the gap rounded to two places. Example: a gap of 0.50 with endMark 0.2
        /// gives 0.25. A gap of 0.10 gives 0.10, so the first step lands on the stop price and the
        /// following stop-price entry repeats it with a DValue of zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal getTargetMarkModel(decimal local, decimal target, decimal endMark)
        {

            //末尾的距离需要判断一样，不然后面分出来一样就开始报错
            //判断出价状态，需要来来回回
            decimal tempMark = local - target;
            tempMark = tempMark < 0 ? -tempMark : tempMark;
            if (tempMark <= endMark)
                return tempMark;
            tempMark = tempMark / 2;
            return Math.Round(tempMark, 2);
        }
    }
}
