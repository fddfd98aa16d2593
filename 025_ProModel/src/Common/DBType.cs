namespace Pro.Model
{
    /// <summary>
    /// Which local database of the desktop program a DBKey names; the name is also the database's
    /// file name, so each is a value of its own.
    /// </summary>
    public enum DBType
    {
        None, ACCOUNT, Account, AccountAccount, AccountBidding, AccountId, AccountPlan, AccountSet, Accounts,
        AdAccount, AdVerificationCode, All, BAIDU, BAIDU_BID, Baidu, BaiduAccount, BaiduSem, Bid, Bidding,
        BiddingAll, BiddingBaidu, BiddingConfig, BiddingFolder, BiddingQH360, BiddingSecondUrl, BiddingShenma,
        BiddingShenmaAPIAccount, BiddingShenmaReplace, BiddingSogou, BiddingSupervise, Bidding_Shenma,
        BingXin, Cache, Connection_Shenma_PC, Connection_Shenma_PC_Route, DB, Datacenter, GDT, Haosou, Ids,
        JitongAccount, Keyword, Main, ManageAccount, Memory, Message, MyShenmaTableMIS, Network_DB, Plan,
        Plan_Shenma, ProBiddingBaiduAccount_account, ProConfig, ProConfigSQLite, ProReportCenterQH360,
        ProShenma, ProjectAccountId, PromoteAds, QH360, QH360Account, QH360ReportFile, QH360_ReportFile,
        QIHU360, QIHU360_BID, QihuAccount, Report, ReportFile, S360, SEMSogou, SOUGOU_BIDDING, ShenMaKeyWord,
        Shenma, ShenmaAccount, ShenmaDBList, ShenmaMatch, ShenmaPlan, ShenmaTree, Shenma_Bidding,
        Shenma_Mobile, Shenma_Mobile_Bidding, Sogou, SogouBidding, SogouCPC, SogouCPC_Bid, SogouSubaccount,
        Sqlite, TaobaoAccount, UseKeyword, User, WLP, XmlConMccAccount, account, baidu_account,
        bidci1605_config, biding_baidu, biding_shenma, 倍赢, 搜狗, 神马上线关键词, 神马账号, 移动调价, 账户关键词调价规则, 账户调价规则
    }
}
