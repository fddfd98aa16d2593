namespace Pro.ProPreventMaliciousClick.Model
{
    /// <summary>
    /// 一条拦截（黑名单）记录：日期（服务端为毫秒数）、访客 ID、IP、地域、访问次数与是否恶意
    /// </summary>
    public class MBlackList
    {
        public string ip { get; set; }
        public string uuid { get; set; }
        public string date { get; set; }
        public string region { get; set; }
        public int count { get; set; }
        public bool isMalice { get; set; }
        /// <summary>
        /// 拦截原因
        /// </summary>
        public string reason { get; set; }
    }

    /// <summary>
    /// 一位访客：IP、访客 ID、地域、日期、访问次数与是否恶意
    /// </summary>
    public class MGetVisitorResult
    {
        public string ip { get; set; }
        public string uuid { get; set; }
        public string region { get; set; }
        public string date { get; set; }
        public int count { get; set; }
        public bool isMalice { get; set; }
    }

    /// <summary>
    /// 一天（time 为毫秒数）的拦截统计
    /// </summary>
    public class MCount
    {
        public long time { get; set; }
        public string ipCount { get; set; }
        public string uuidCount { get; set; }
        public string pvCount { get; set; }
        public string malicePvCount { get; set; }
        public string uvCount { get; set; }
        public string vvCount { get; set; }
    }

    /// <summary>
    /// 拦截规则：interval 秒内访问超过 times 次即为恶意
    /// </summary>
    public class MMaliceParams
    {
        public string interval { get; set; }
        public string times { get; set; }
    }

    /// <summary>
    /// 防恶意点击服务请求的参数：账户 ID
    /// </summary>
    public class MMaliceAccountParams
    {
        public MMaliceAccountParams(long accountId)
        {
            this.accountId = accountId;
        }

        public long accountId { get; set; }
    }

    public class MOpenFxMaliceParams : MMaliceAccountParams
    {
        public MOpenFxMaliceParams(long accountId) : base(accountId) { }
        public string open { get; set; }
    }

    public class MCheckFxMaliceStatusParams : MMaliceAccountParams
    {
        public MCheckFxMaliceStatusParams(long accountId) : base(accountId) { }
    }

    public class MSetFxMaliceParams : MMaliceAccountParams
    {
        public MSetFxMaliceParams(long accountId) : base(accountId) { }
        public string interval { get; set; }
        public string times { get; set; }
    }

    public class MGetFxMaliceParams : MMaliceAccountParams
    {
        public MGetFxMaliceParams(long accountId) : base(accountId) { }
    }

    public class MAddIpUserBlacklistParams : MMaliceAccountParams
    {
        public MAddIpUserBlacklistParams(long accountId) : base(accountId) { }
        public string ips { get; set; }
        public string vid { get; set; }
    }

    public class MGetUserIpBlacklistParams : MMaliceAccountParams
    {
        public MGetUserIpBlacklistParams(long accountId) : base(accountId) { }
    }

    public class MGetAllBlackListParams : MMaliceAccountParams
    {
        public MGetAllBlackListParams(long accountId) : base(accountId) { }
    }

    public class MDeleteIPFromBListParams : MMaliceAccountParams
    {
        public MDeleteIPFromBListParams(long accountId) : base(accountId) { }
        public string ips { get; set; }
        public string network { get; set; }
    }

    public class MGetFxMaliceCodeParams : MMaliceAccountParams
    {
        public MGetFxMaliceCodeParams(long accountId) : base(accountId) { }
    }

    public class MGetFxMaliceJsCodeParams : MMaliceAccountParams
    {
        public MGetFxMaliceJsCodeParams(long accountId) : base(accountId) { }
        public string network { get; set; }
        public string userId { get; set; }
    }

    /// <summary>
    /// 按日期范围（yyyy-MM-dd）统计拦截
    /// </summary>
    public class MGetInterceptCountParams : MMaliceAccountParams
    {
        public MGetInterceptCountParams(long accountId) : base(accountId) { }
        public string startDate { get; set; }
        public string endDate { get; set; }
    }

    /// <summary>
    /// 按日期范围分页取拦截或访客记录
    /// </summary>
    public class MGetInterceptListParams : MGetInterceptCountParams
    {
        public MGetInterceptListParams(long accountId) : base(accountId) { }
        public int pageSize { get; set; }
        public int currentPage { get; set; }
        public string network { get; set; }
    }

    public class MGetVisitorParams : MGetInterceptListParams
    {
        public MGetVisitorParams(long accountId) : base(accountId) { }
    }

    public class MAddIpToWhiteListParams : MMaliceAccountParams
    {
        public MAddIpToWhiteListParams(long accountId) : base(accountId) { }
        public string ip { get; set; }
        public string network { get; set; }
    }

    public class MDeleteIpFromWhiteListParams : MMaliceAccountParams
    {
        public MDeleteIpFromWhiteListParams(long accountId) : base(accountId) { }
        public string ips { get; set; }
        public string network { get; set; }
    }

    public class MGetIpWhiteListParams : MMaliceAccountParams
    {
        public MGetIpWhiteListParams(long accountId) : base(accountId) { }
        public string network { get; set; }
    }
}
