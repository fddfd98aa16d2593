/*
 * Numbers the client's modules starting at 1. The account, settings, task, list, menu, login,
 * status bar, tree and popup areas hold 1 to 10. No member has the value 0, so a default of this
 * type names no module.
 */
namespace Pro.BidShenma.Common
{
    public enum EBiddingModuleCodeV2
    {
        账户 = 1,
        调价设置 = 2,
        账户设置 = 3,
        任务控制 = 4,
        列表功能 = 5,
        系统菜单 = 6,
        登录 = 7,
        状态栏 = 8,
        账户树右键 = 9,
        弹窗提醒 =10,
        // The modules the bid client's screens report clicks under.
        AddAgentParent = 11,
        /// <summary>
        /// Values run without gaps from 11 to 34, each set explicitly, so the next unused number is
        /// 35.
        /// </summary>
        BidKeyword = 12,
        BidKeyword_词组 = 13,
        BidManager_BidKeyword = 14,
        BiddingKeyword = 15,
        ClientV3 = 16,
        CodeNewbieGuide = 17,
        CustomerManage = 18,
        Help = 19,
        KeywordRule = 20,
        ModuleKeywordReport = 21,
        ModuleKeywordV2 = 22,
        OperationKeyword = 23,
        Tab = 24,
        TimeSet = 25,
        TryOnLineCCTV = 26,
        V2_EditBidRule = 27,
        source_account = 28,
        source_keyword = 29,
        关键词出价相关 = 30,
        关键词列表_菜单 = 31,
        关键词竞价 = 32,
        提单中心 = 33,
        更多_您的旗舰款 = 34 
    }
}
