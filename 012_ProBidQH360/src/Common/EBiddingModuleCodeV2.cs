using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Common
{
    public enum EBiddingModuleCodeV2
    {
        /// <summary>
        /// Member names are the module labels themselves, so renaming one changes any text built
        /// from the name; the codes run from 1.
        /// </summary>
        账户 = 1,
        调价设置 = 2,
        账户设置 = 3,
        任务控制 = 4,
        列表功能 = 5,
        系统菜单 = 6,
        登录 = 7,
        状态栏 = 8,
        账户树右键 = 9,
        弹窗提醒 = 10,
        // The modules the bid client's screens report clicks under.
        A0103_关键词列表 = 11,
        Account = 12,
        AccountAnalysis = 13,
        ApplyForATrial = 14,
        Band01110002 = 15,
        Bid = 16,
        BidAccountSet = 17,
        BidKeyword = 18,
        E_Click_NewbieGuide = 19,
        FolderShareModeClick = 20,
        Help = 21,
        Keyword = 22,
        KeywordFilter = 23,
        KeywordPage = 24,
        KwdTabBiddingBackupDownload = 25,
        Login = 26,
        Mine00005 = 27,
        MultipleMethodsMultipleFactors = 28,
        Plan = 29,
        ResourceOptimization_OneClickOps_Keyword = 30,
        RulesBackup = 31,
        Settings = 32,
        关键词编辑 = 33,
        底部右侧用户 = 34,
        投放管理 = 35,
        规则编辑 = 36,
    }
}
