/*
 * EventArgs payload carrying the counts from one bidding pass: new tasks, direct bids, rank rises,
 * falls and no-changes, and price raises, cuts and no-changes for already-bid keywords.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProBiddingAd.Common
{
    public class BidAnalyticEvent : EventArgs
    {
        public int AddTaskCount { get; set; }  //新产生出价任务总数
        public int AddStepCount { get; set; }  //未出价直接出价总数
        public int RankUpCount { get; set; }  //排名上升次数
        public int RankDownCount { get; set; }//推进排名下降总数
        public int RankUnChangeCount { get; set; }//飘红排名无变化总数
        public int PriceUpCount { get; set; }//已出价推进出价总次数
        public int PriceDownCount { get; set; }//已出价降低出价总次数
        public int PriceUnChangeCount { get; set; }//已出价价格无变化总数
    }
}
