using Pro.Bidding.Enum;
using Pro.BidQH360.BidManager.Enum;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Pro.BidQH360.BidManager.Model
{
    /// <summary>
    /// Holds one login account together with every session token currently issued for it.
    /// </summary>
    public class MLoginAccount1
    {
        /// <summary>
        ///  登录账户编号
        /// </summary>
        public long AccountId { get; set; }
        /// <summary>
        /// 账户名称
        /// </summary>
        public string AccountName { get; set; }
        /// <summary>
        /// 登录账户名称
        /// </summary>
        public string LoginName { get; set; }
        /// <summary>
        /// 登录账户密码
        /// </summary>
        public string LoginPassword { get; set; }
        /// <summary>
        /// 登录类型
        /// </summary>
        public BidEnum.EAccountType LoginType { get; set; }
        /// <summary>
        /// 账户状态
        /// </summary>
        public AccountState Status { get; set; }
        /// <summary>
        /// 登录时间
        /// </summary>
        public DateTime LoginTime { get; set; }
        /// <summary>
        /// 最后使用时间
        /// </summary>
        public DateTime UsedTime { get; set; }
        /// <summary>
        /// 允许重新登录
        /// </summary>
        public bool Relogin { get; set; }
        /// <summary>
        /// 登录次数
        /// </summary>
        public int LoginCount
        {
            get
            {
                // Counts both live sessions in DicLoginedAccount and names recorded in LoginUsed,
                // so a name present in both is counted twice; with two live tokens and three used
                // names the count is 5.
                return this.DicLoginedAccount.Count + this.LoginUsed.Count;
            }
        }
        /// <summary>
        /// 已登录列表
        /// </summary>
        public List<string> LoginUsed { get; set; }
        /// <summary>
        /// 已登录账户
        /// </summary>
        public ConcurrentDictionary<string, MLoginAccountTokenItem> DicLoginedAccount;
        /// <summary>
        /// Both collections are created here so LoginCount never sees null; replacing LoginUsed
        /// with null through its setter makes LoginCount throw.
        /// </summary>
        public MLoginAccount1()
        {
            // A concurrent dictionary lets sessions be added and removed from several threads,
            // while LoginUsed is a plain list with no such guarantee.
            this.DicLoginedAccount = new ConcurrentDictionary<string, MLoginAccountTokenItem>();
            // LoginTime and UsedTime start at construction time rather than at the default minimum
            // date.
            this.UsedTime = DateTime.Now;
            this.LoginTime = DateTime.Now;
            this.LoginUsed = new List<string>();
        }
        /// <summary>
        /// 登陆账户手机
        /// </summary>
        public string LoginMobile { get; set; }
        /// <summary>
        /// 验证问题编号
        /// </summary>
        public long QuestionId { get; set; }
        /// <summary>
        /// 验证问题内容
        /// </summary>
        public string Question { get; set; }
    }
    /// <summary>
    /// One logged-in session of an account, holding the cookies sent with its requests.
    /// </summary>
    public class MLoginAccountTokenItem
    {
        /// <summary>
        /// 令牌编号
        /// </summary>
        public string TokenId { get; set; }
        /// <summary>
        /// 账户编号
        /// </summary>
        public long AccountId { get; set; }
        /// <summary>
        /// 登录账户
        /// </summary>
        public string AccountName { get; set; }
        /// <summary>
        /// 请求延时
        /// </summary>
        public int RequestDelay { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 令牌会话
        /// </summary>
        public System.Net.CookieCollection AccessCookies { get; set; }

        public MLoginAccountTokenItem()
        {
            // Each token gets its own identifier at creation, so two tokens for the same account
            // never share a TokenId.
            this.TokenId = Pro.Common.MyTools.NewGuid();
            this.UpdateTime = DateTime.Now;
        }
    }
}
