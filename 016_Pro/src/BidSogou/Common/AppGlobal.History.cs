using System.Collections.Generic;
using ResGetAccList = Jwsem.MainSDK.Models.ResGetAccList;

namespace Pro.BidSogou.Common
{
    public partial class AppGlobal
    {
        /// <summary>
        /// 移动端竞价已打开：排名方式的下拉里多出移动端的选项。
        /// </summary>
        public static bool IsOpenMobileBid;

        private static List<ResGetAccList> userHistoryAccounts = new List<ResGetAccList>();

        /// <summary>
        /// 用户在搜狗平台上用过（历史）的账户，由添加账户窗口读回；为 null 时读出一个空表。
        /// </summary>
        public static List<ResGetAccList> UserHistoryAccounts
        {
            get { return userHistoryAccounts ?? new List<ResGetAccList>(); }
            set { userHistoryAccounts = value; }
        }
    }
}
