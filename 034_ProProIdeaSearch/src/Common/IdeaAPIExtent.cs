/*
 * Fetches search results for the first keyword of a context through the preview queue. It resolves
 * the context's region code to a bidding region and refreshes the API token when its scheduled
 * time has passed. It returns the first HTML page whose parsed result contains SEM ads.
 */
using System;
using Pro.ProBiddingAd.Baidu.Common;
using Pro.ProBiddingAd.Baidu;
using Pro.API;
using Pro.API.Baidu; 
using Pro.Model.Baidu;
using Pro.PromotePlatformBaidu;
using Pro.Log;

namespace Pro.ProIdeaSearch.Common
{
    /// <summary>
    /// 创意拓展-API获取
    /// </summary>
    public class IdeaAPIExtent
    {
        /// <summary>
        /// 使用API查询
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public SearchResultBean GetADResult(PromotePlatformBaidu.IdeaExtentContext context)
        {
            try
            {
                // A null context or an empty keyword list gives null; only KeywordList[0] is
                // searched and other keywords are ignored.
                if (context == null || context.KeywordList.Count <= 0)
                {
                    return null;
                }
                var k = context.KeywordList[0];
                var region = context.Region;
                //查站点对象
                RegionBiddingItemBaidu rItem = RegionBiddingManager.GetRegionByCode(region);
                if (rItem == null)
                {
                    // An unknown region code is an error rather than a null result; the catch
                    // below logs it and rethrows it to the caller.
                    throw new Exception("拓展创意时解析推广地区失败，没有对应地域代码[" + region + "]的投放地区！");
                }
                
                // 检查token失效时间并重置
                if (BQueueGetPreview.NextRunTime < DateTime.Now)
                {
                    BQueueGetPreview.ReSetAPIToken();
                }

                string resultHtml = string.Empty;//迭代保留用
                var resultPreview = BQueueGetPreview.RunQueue(
                    new MQueue()
                    {
                        Keyword = k,
                        Region = rItem.Code,
                        Device = 0,
                        RegionBidding = rItem,
                    }
                    );
                if (resultPreview != null && resultPreview.HtmlLists.Count > 0)
                {
                    // Each returned HTML page is parsed in turn and the first with SEM ads wins;
                    // if none has ads, or the queue returned nothing, the result is null.
                    foreach (var html in resultPreview.HtmlLists)
                    {
                        resultHtml = html;
                        PromotePlatformBaidu.SearchResultBean r = MyServicePath.GetAdSearchResult(k, resultHtml);
                        if (r.IsHaveSemAd())
                        {
                            return r;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                MyLog.IdeaSearch.Print.Error("APIExtent Error：",ex);
                throw;
            }
        }
    }
}
