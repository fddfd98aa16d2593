using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Pro.Bidding.Enum;
using Pro.BidSogou.BidManager.Enum;

namespace Pro.BidSogou.BidManager.Model
{
    /// <summary>
    /// 登录队列里的一个广告账户：登录名、密码和验证信息，以及它登录后拿到的各个会话（令牌）。
    /// </summary>
    public class MLoginAccount
    {
        public long AccountId { get; set; }
        public string AccountName { get; set; }
        public string LoginName { get; set; }
        public string LoginPassword { get; set; }
        public BidEnum.EAccountType LoginType { get; set; }
        public AccountState Status { get; set; }
        public DateTime LoginTime { get; set; }
        public DateTime UsedTime { get; set; }

        /// <summary>
        /// 状态回到正常时置位：下一轮登录循环重新登录这个账户。
        /// </summary>
        public bool Relogin { get; set; }

        public string LoginMobile { get; set; }
        public long QuestionId { get; set; }
        public string Question { get; set; }

        /// <summary>
        /// 可用的会话（按令牌标识）。
        /// </summary>
        public ConcurrentDictionary<string, MLoginAccountTokenItem> DicLoginedAccount;

        /// <summary>
        /// 已交出去、尚未归还的会话标识。
        /// </summary>
        public List<string> LoginUsed { get; set; }

        /// <summary>
        /// 这个账户拿到的会话数（可用的加上借出的）。
        /// </summary>
        public int LoginCount
        {
            get { return DicLoginedAccount.Count + LoginUsed.Count; }
        }

        public MLoginAccount()
        {
            DicLoginedAccount = new ConcurrentDictionary<string, MLoginAccountTokenItem>();
            LoginUsed = new List<string>();
            UsedTime = DateTime.Now;
            LoginTime = DateTime.Now;
        }
    }

    /// <summary>
    /// 一个登录会话：令牌标识、所属账户和它的 Cookie。
    /// </summary>
    public class MLoginAccountTokenItem
    {
        public string TokenId { get; set; }
        public long AccountId { get; set; }
        public string AccountName { get; set; }

        /// <summary>
        /// 大于 0 表示平台要求这个会话暂缓请求。
        /// </summary>
        public int RequestDelay { get; set; }

        public DateTime UpdateTime { get; set; }
        public System.Net.CookieCollection AccessCookies { get; set; }

        public MLoginAccountTokenItem()
        {
            TokenId = Pro.Common.MyTools.NewGuid();
            UpdateTime = DateTime.Now;
        }
    }
}
