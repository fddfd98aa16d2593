namespace O0qhhgAuosObo9uB9j {
    /// <summary>
    /// EntityLevel 的摘要说明
    /// </summary>
    internal enum EntityLevel {
        
        /// <summary>
        /// 账户
        /// </summary>
        Account,
        
        /// <summary>
        /// 计划
        /// </summary>
        Plan,
    }
}
