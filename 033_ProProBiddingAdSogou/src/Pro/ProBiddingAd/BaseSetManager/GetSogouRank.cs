/*
 * Sogou implementation of IBiddingRank. For one keyword it fetches its group's ad idea URLs and
 * asks BiddingSogouInstance for the ad position on the PC or mobile results page. It then writes
 * rank, label, position, snapshot path and the neighbouring ad URLs back onto the
 * SetKeywordModule. Position lookups across all instances are serialized by a static lock. The
 * finally block always writes results, so an early return or an error leaves the module with
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model.Bidding;

namespace Pro.ProBiddingAd.BaseSetManager
{
    public class GetSogouRank : IBiddingRank
    {
        /// <summary>
        /// Static lock held only around the position lookup, so at most one lookup runs at a time
        /// across all GetSogouRank instances.
        /// </summary>
        static public object LockRank = "Pro.ProBiddingAd.BaseSetManager.GetSogouRank";
        public void GetRank(SetKeywordModule KeywordModule)
        {
            // Defaults written when nothing is found: label "无" (none), rank 0, state Completed,
            // the default position and empty paths.
            string display = "无";
            RankSate mState = RankSate.Completed;
            int mRank = 0;
            Pro.Model.Bidding.EPostionType position = default(Pro.Model.Bidding.EPostionType);

            string fileName = string.Empty;
            string preUrl = string.Empty;
            string lastUrl = string.Empty;

            try
            {
                // An account id of 0 or below throws, which the catch block turns into
                // ErrorCompleted.
                if (KeywordModule.AccountId <= 0) throw new Exception("账户ID不能为空！");

                Pro.ProBiddingAd.Sogou.BiddingSogouInstance b_instance = new ProBiddingAd.Sogou.BiddingSogouInstance();
                List<string> adUrls = b_instance.GetIdeaUrls(KeywordModule.AccountId, KeywordModule.GroupId, KeywordModule.IsMobile, null);

                // No idea URLs is logged and returns early. The state stays Completed with rank 0,
                // not an error state.
                if (adUrls == null || adUrls.Count <= 0)
                {
                    Pro.Log.MyLog.BiddingSogou.Print.Error(KeywordModule.Keyword + "获取IsMobile[" + KeywordModule.IsMobile + "]排名，访问GetSogouRank失败，IdeaUrl为空。");
                    return;
                }

                 Model.Bidding.MADPostion mPostion = null;
                 lock (LockRank)
                 {
                    if (!KeywordModule.IsMobile)
                    {
                        // The PC and mobile lookups take the same keyword data and region; the
                        // mobile call takes an extra argument of 0.
                        mPostion = b_instance.GetADPostionWebManager(KeywordModule.AccountId, KeywordModule.GroupId, KeywordModule.KeywordId, KeywordModule.Keyword, adUrls, new List<string>(), KeywordModule.Region);
                    }
                    else
                    {
                        mPostion = b_instance.GetADPostionWebManagerMobile(KeywordModule.AccountId, KeywordModule.GroupId, KeywordModule.KeywordId, KeywordModule.Keyword, adUrls, new List<string>(), KeywordModule.Region, 0);
                    }
                }
                // A null position also returns early with Completed and rank 0.
                if (mPostion == null)
                {
                    Pro.Log.MyLog.BiddingSogou.Print.Error(KeywordModule.Keyword + "获取IsMobile[" + KeywordModule.IsMobile + "]排名，访问GetSogouRank失败，获取排名异常，mPostion为Null。");
                    return;
                }

                // Only Left and Right (the areas the page parser gives) give a "左:"/"右:" label; any other position keeps "无" but still
                // copies Ranking into Rank.
                if (mPostion.Postion == Model.Bidding.EPostionType.Left)
                {
                    // Example: Left with Ranking 3 gives "左:3"; Right with Ranking 3 gives "右:3".
                    display = "左:" + mPostion.Ranking;
                }
                else if (mPostion.Postion == Model.Bidding.EPostionType.Right)
                {
                    display = "右:" + mPostion.Ranking;
                }

                mRank = mPostion.Ranking;
                mState = RankSate.Completed;

                position = mPostion.Postion;

                fileName = mPostion.FileName;
                preUrl = mPostion.PreAdUrl;
                lastUrl = mPostion.LastAdUrl;
            }
            catch (Exception e)
            {
                // Only an exception sets ErrorCompleted. The other outputs keep whatever values
                // were assigned before it was thrown.
                mState = RankSate.ErrorCompleted;
                Pro.Log.MyLog.BiddingSogou.Print.Error("访问GetSogouRank失败，查看排名接口调用异常:", e);
            }
            finally
            {
                KeywordModule.State = mState;
                KeywordModule.Rank = mRank;
                KeywordModule.DisplayValue = display; 
                KeywordModule.PostionType = position;

                // The snapshot goes to the mobile or PC field according to IsMobile; the other
                // field is not touched.
                if (KeywordModule.IsMobile)
                {
                    KeywordModule.MobileSnapShotPath = fileName;
                }
                else
                {
                    KeywordModule.SnapShotPath = fileName;
                }
                KeywordModule.PreAdUrl = preUrl;
                KeywordModule.LastAdUrl = lastUrl;
            }
        }
    }
}
