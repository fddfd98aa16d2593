/*
 * Holds one keyword's bid result for caching: the account used, the collected HTML pages and the
 * platform's search result object, with the channel read from the account.
 */
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// 精准采集-用于缓存的类 竞价返回结果类型
    /// </summary>
    public class ResultHtml
    {
        /// <summary>
        /// 使用的账户
        /// </summary>
        public Common.MAccountInf BidAccount { get; set; }

        /// <summary>
        /// 渠道，从竞价账户获取
        /// </summary>
        public Common.AccountChannelType ChannelType
        {
            get
            {
                // Without a BidAccount, an error is logged and FengchaoAccount is returned as a
                // fallback, so callers cannot tell a missing account from a Fengchao one.
                if (BidAccount != null)
                {
                    return BidAccount.AccountChannelType;
                }
                else
                {
                    Log.MyLog.MyTime.Print.Error("ResultHtml.ChannelType 错误，不可预知的返回值");
                    return Common.AccountChannelType.FengchaoAccount;
                }
            }
        }

        /// <summary>
        /// 关键词
        /// </summary>
        public string keyword { get; set; }

        /// <summary>
        /// The list starts empty so readers can iterate without a null check, though the setter can
        /// still replace it with null.
        /// </summary>
        private List<string> myList = new List<string>();
        /// <summary>
        /// 竞价居先，为了兼容处理，返回来的是html
        /// </summary>
        public List<string> HtmlLists
        {
            get { return myList; }
            set { myList = value; }
        }

        /// <summary>
        /// 竞价居先对象，平台返回的对象
        /// </summary>
        private PromotePlatformBaidu.SearchResultBean mySearchResultBean = new PromotePlatformBaidu.SearchResultBean();
        /// <summary>
        /// A fresh SearchResultBean exists from construction, so ResultBean is non-null unless a
        /// caller sets it to null.
        /// </summary>
        public PromotePlatformBaidu.SearchResultBean ResultBean
        {
            get { return mySearchResultBean; }
            set { mySearchResultBean = value; }
        }
    }
}
