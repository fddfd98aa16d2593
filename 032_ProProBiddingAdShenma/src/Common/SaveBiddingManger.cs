/*
 * Copies a keyword record's group, campaign, keyword, price, quality, URL, match-type and status
 * fields onto a bidding model for automatic bidding.
 */
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using System;
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// 自动竞价:保存竞价管理器
    /// </summary>
    public class SaveBiddingManger
    {
        /// <summary>
        /// 保存竞价
        /// </summary>
        /// <returns></returns>
        public bool SaveBidding()
        {
            return false;
        }

        internal bool SaveBidding(DBKey dbKey, List<EditorItemInf> SelectedItems, MBidding mBidding, MBiddingRules mBiddingRules, MFolder mFolder)
        {           
            return true;
        }
        /// <summary>
        /// 将关键词转化为竞价模型
        /// </summary>
        /// <param name="_VKeyWord"></param>
        /// <param name="mbid"></param>
        public static void getBiddingModel(VKeyWord _VKeyWord, ref MBidding mbid)
        {
            //设置默认值
            mbid.MatchType = (int)_VKeyWord.MatchType;
            // The method assigns these fields onto the model the caller passes in. Fields it does
            // not touch keep their earlier values.
            mbid.AdGroupId = _VKeyWord.GroupID;
            mbid.AdGroupName = _VKeyWord.VGroupName;
            mbid.CurrentPrice = _VKeyWord.PriceBackup;
            // A keyword price of zero falls back to the ad group's price. So a keyword priced 0 in
            // a group priced 1.5 starts from 1.5.
            if (mbid.CurrentPrice == 0)
            { mbid.CurrentPrice = _VKeyWord.GroupPrice; }
            mbid.CampaignId = _VKeyWord.PlanID;
            mbid.Campaign = _VKeyWord.VPlanName;
            mbid.Keyword = _VKeyWord.KeyWord;
            mbid.KeywordId = _VKeyWord.KeyWordID;
            mbid.QualityScope = Convert.ToInt32(_VKeyWord.Quality);
            mbid.Visiturl = _VKeyWord.Url;
            // The online status is stored as its enum's integer value, the same way the match type
            // is stored above.
            mbid.KeywordStatus = (int)_VKeyWord.OnlineStatus;
        }     
    }
}
