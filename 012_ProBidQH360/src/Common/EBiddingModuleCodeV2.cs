using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Common
{
    public enum EBiddingModuleCodeV2
    {
        /// <summary>
        /// Member names are the module labels themselves, so renaming one changes any text built
        /// from the name; the codes run 1 to 10.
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
    }
}
