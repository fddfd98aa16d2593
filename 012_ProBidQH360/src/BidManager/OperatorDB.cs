using System;
using System.Collections.Generic;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Bll.BidTask;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.BidManager
{
    /// <summary>
    /// 把出价算法的进展写回账户数据库：开始出价时规则改为竞价中，每次改价后记下关键词的新出价，
    /// 查到排名后记下当前位置，出价结束时记下结果与完成时间。
    /// </summary>
    public class OperatorDB
    {
        public static void UpdateDB(object sender, BidUpdateDBEvent e)
        {
            try
            {
                BidAlgorithm bid = sender as BidAlgorithm;
                if (bid == null || bid.MRunTask == null || bid.MRunTask.Rule == null || e == null) return;
                MBidRunRule rule = bid.MRunTask.Rule;
                DBKey key = BidDBFactory.GetBidDBKey(rule.AccountId);
                List<SqlWhere> byKeyword = new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.Equal, Value = rule.KeywordId } };
                switch (e.BidOperType)
                {
                    case EBidUpdateDBType.BeginBid:
                        BBidKeywordRulesBase.Update(key, new MBidKeywordRules { BiddingStatus = EBiddingStatus.Bidding, CompleteStatus = ECompleteStatus.runing, UpdateTime = DateTime.Now }, byKeyword);
                        break;
                    case EBidUpdateDBType.Bidding:
                        // 360 只有一个出价（电脑价，见 BidAlgorithm.SetPrice）：移动价 = 电脑价 × 移动比例，如下载与改价时。
                        MBidKeyword price = new MBidKeyword { PCPrice = (double)bid.MRunTask.KeywordCurrentPCPrice, MobilePrice = (double)bid.MRunTask.KeywordCurrentMbPrice };
                        BBidKeywordBase.Update(key, price, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.Equal, Value = rule.KeywordId } });
                        break;
                    case EBidUpdateDBType.BidLog:
                        MAdPostion current = bid.MRunTask.CurrentADPostion;
                        if (current == null) break;
                        MBidKeywordRules postion = new MBidKeywordRules();
                        if (rule.Device == EDeviceType.Mobile) { postion.CurrentMobilePostion = current.Postion; postion.CurrentMobileRank = current.Ranking; }
                        else { postion.CurrentPostion = current.Postion; postion.CurrentRank = current.Ranking; }
                        BBidKeywordRulesBase.Update(key, postion, byKeyword);
                        break;
                    case EBidUpdateDBType.BidFinsh:
                        BBidKeywordRulesBase.Update(key, new MBidKeywordRules
                        {
                            CompleteStatus = bid.MRunTask.CompleteStatus,
                            BiddingStatus = BTask.IsLoop(rule.Ways) && bid.MRunTask.CompleteStatus != ECompleteStatus.PauseOK ? EBiddingStatus.Bidding : EBiddingStatus.Finish,
                            FinishDate = DateTime.Now,
                            UpdateTime = DateTime.Now
                        }, byKeyword);
                        break;
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360Task.Print.Error("UpdateDB", ex);
            }
        }
    }
}
