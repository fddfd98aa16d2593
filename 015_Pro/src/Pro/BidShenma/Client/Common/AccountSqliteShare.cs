namespace Pro.BidShenma.AccountSqlite
{
    /// <summary>
    /// 竞价神码的账户数据目录：用户数据目录下的产品目录名，与其中记录注册信息的文件名（迁移旧版数据时按这两个名字找旧文件）。
    /// </summary>
    public static class AccountSqliteShare
    {
        /// <summary>产品目录名（与竞价设置 BidSystemSetConfig 的目录相同）。</summary>
        public const string ProductName = "BidShenma";

        /// <summary>产品目录旁的注册信息文件名。</summary>
        public const string LicenceFile = "BidShenma.licence";
    }
}
