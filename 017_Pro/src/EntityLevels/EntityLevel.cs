namespace EntityLevels {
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
