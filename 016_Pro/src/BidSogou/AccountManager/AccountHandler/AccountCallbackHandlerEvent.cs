namespace Pro.BidSogou.AccountManager.AccountHandler
{
    /// <summary>
    /// 需要重新登录（授权）的账户，交给 AccountCallBackHandler 处理。
    /// </summary>
    public class AccountCallbackHandlerEvent
    {
        public long AccountId { get; set; }

        public string AccountName { get; set; }

        public string LoginName { get; set; }

        /// <summary>
        /// The login window may be shown (a refresh asked by the user); otherwise the login runs unseen.
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// The password kept for the account, if any.
        /// </summary>
        public string Password { get; set; }
    }
}
