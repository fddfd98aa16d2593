namespace Pro.BidShenma.Common
{
    /// <summary>
    /// Member names are the module captions; the explicit numbers 1 to 10 are the codes and must
    /// stay fixed.
    /// </summary>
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
        弹窗提醒 =10 
    }
}
