namespace AccountLevels
{
    /// <summary>
    /// 请求数据的来源
    /// </summary>
    internal enum AccountLevel
    {
        /// <summary>
        /// Zero makes Account the default source.
        /// </summary>
        Account,//通过请求账户接口获得数据
        Plan,//通过请求计划接口获得数据
    }
}
