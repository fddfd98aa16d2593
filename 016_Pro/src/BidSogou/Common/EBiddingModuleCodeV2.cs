/*
 * Module codes with Chinese member names, numbered explicitly from 1 to 10, so 0 matches no
 * member.
 */
namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 模块编码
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
        弹窗提醒 = 10
    }
}
