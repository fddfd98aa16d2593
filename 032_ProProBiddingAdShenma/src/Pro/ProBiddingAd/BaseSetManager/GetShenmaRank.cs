/*
 * Looks up where a keyword's ad currently appears on Shenma search results and writes the outcome
 * back onto the keyword module. GetRank builds a list of URLs to match against, checks the ad
 * group, asks for the ad's position, then formats a display value. Every path, including early
 * returns and exceptions, runs the finally block. That block copies the local results onto the
 * module, so the module's rank fields are overwritten on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.BaseSetManager;
using Pro.ProBiddingAd.Shenma;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.PromotePlatformShenma;

namespace Pro.ProBiddingAd.BaseSetManager
{
    public class GetShenmaRank : IBiddingRank
    {
        public static object LockRank = "Pro.ProBiddingAd.BaseSetManager.GetBaiduRank";
        /// <summary>
        /// 查排名
        /// </summary>
        /// <param name="KeywordModule"></param>
        public void GetRank(SetKeywordModule KeywordModule)
        {
            // These defaults are what the module receives whenever a step below returns early.
            string _RankShow = "无";  //无排名
            RankSate _RankState = RankSate.NoRank;
            int _Ranking = 0;
            Pro.Model.Bidding.EPostionType _Postion = EPostionType.无位置;
            string _SnapshowFile = string.Empty;
            string _PreAdUrl = string.Empty;
            string _LastAdUrl = string.Empty;

            try
            {
                // Throwing sends control to the catch, so the module ends with the Exception state
                // and the default values.
                if (KeywordModule.AccountId <= 0)
                {
                    throw new Exception("账户ID不能为空！");
                }
                BiddingShenmaInstance BaiduTool = new BiddingShenmaInstance();
                List<string> IdeaLinks = BaiduTool.GetIdeaUrls(KeywordModule.AccountId, KeywordModule.GroupId, KeywordModule.IsMobile, null);//获取网址域名
                // With no creative URLs there is nothing to match an ad against, so the module
                // keeps the defaults.
                if (IdeaLinks == null || IdeaLinks.Count <= 0) return;

                /////获取是否只开通次链接
                MSecondUrl _SecondUrl = BidSecondUrlConfig.GetSecondUrl(KeywordModule.AccountId);

                bool _IsOnlySecondUrl = false;
                // Without a second-URL config for the account, the host URL is built as if
                // IsOnlySecondUrl were false.
                if (_SecondUrl != null)
                {
                    _IsOnlySecondUrl = _SecondUrl.IsOnlySecondUrl;
                }

                string VisitUrl = UrlAdValidation.GetHostUrl(KeywordModule.VisitUrl, KeywordModule.IsMobile,_IsOnlySecondUrl);
                // The keyword's own host URL joins the match list only when it is non-empty and
                // not already listed, which keeps the list free of duplicates.
                if (!string.IsNullOrEmpty(VisitUrl) && !IdeaLinks.Contains(VisitUrl))
                {
                    IdeaLinks.Add(VisitUrl);
                }

                //分时折扣价
                double MDiscountPrice = 0;
                double _MDiscountPrice = 0;
                int PcBonusPrice = 0;
                // PcBonusPrice is filled by reference here and passed on to the position lookup
                // below.
                var AdgroupStatus = BaiduTool.GetVerifyAdGroup(KeywordModule.AccountId, KeywordModule.GroupId, out MDiscountPrice, ref _MDiscountPrice,ref PcBonusPrice);

                MADPostion AdPostion = null;
                // The position lookup only runs for an approved ad group (the group check's pass,
                // NormalEnd); otherwise the method returns with the defaults.
                if (AdgroupStatus == ECompleteStatus.NormalEnd)
                {
                        AdPostion = BaiduTool.GetADPostionWebManagerMobile(KeywordModule.AccountId, KeywordModule.GroupId, KeywordModule.KeywordId, KeywordModule.Keyword, IdeaLinks, new List<string>(), KeywordModule.Region, PcBonusPrice);
                }
                if (AdPostion == null) return;

                // For example, a head position with Ranking 2 shows "头:2". Any position other than
                // head or tail keeps the default display, but its ranking and position are still
                // copied.
                if (AdPostion.Postion == EPostionType.头部) //值换成头1，底2
                {
                    _RankShow = "头:" + AdPostion.Ranking.ToString();
                }
                else
                {
                    if (AdPostion.Postion == EPostionType.尾部)
                    {
                        _RankShow = "底:" + AdPostion.Ranking.ToString();
                    }
                }
                _Ranking = Convert.ToInt32(AdPostion.Ranking);
                _RankState = RankSate.NoRank;
                _Postion = AdPostion.Postion;
                _SnapshowFile = AdPostion.FileName;
                _PreAdUrl = AdPostion.PreAdUrl;
                _LastAdUrl = AdPostion.LastAdUrl;
            }
            catch (Exception Error)
            {
                // Only the state changes on failure; values assigned before the exception stay in
                // the locals and are still written out by the finally block.
                _RankState = RankSate.Exception;
                MyLog.BiddingBaidu.Print.Error("访问GetBaiduRank失败，查看排名接口调用异常:", Error);
            }
            finally
            {
                KeywordModule.State = _RankState;
                KeywordModule.Rank = _Ranking;
                KeywordModule.DisplayValue = _RankShow;
                KeywordModule.PostionType = _Postion;
                // Only one snapshot field is written, chosen by IsMobile; the other keeps its
                // previous value.
                if (KeywordModule.IsMobile)
                {
                    KeywordModule.MobileSnapShotPath = _SnapshowFile;
                }
                else
                {
                    KeywordModule.SnapShotPath = _SnapshowFile;
                }
                KeywordModule.PreAdUrl = _PreAdUrl;
                KeywordModule.LastAdUrl = _LastAdUrl;
            }
        }
    }


}
