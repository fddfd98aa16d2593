using System.Collections.Generic;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Pro.Bidding.Model.Common;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// 用户设置文件中 360 竞价的节与键名。
    /// </summary>
    public class AppGlobalContext
    {
        /// <summary>用户设置文件（用户数据目录下）。</summary>
        public string UserIniFileName { get; } = "UserSetting.ini";

        /// <summary>各用户默认打开的账户所在的节。</summary>
        public string SectionDefaultAccountFolder { get; } = "DefaultAccountFolder";
    }

    /// <summary>
    /// 关键词竞价页读写的全局值：产品、启动方式、默认账户、试用状态、“关于我们”。
    /// </summary>
    public partial class AppGlobal
    {
        /// <summary>本产品（记录账户使用、用户设置的键都以它区分）。</summary>
        public static Jw.Common.EProduct ProductType { get; } = Jw.Common.EProduct.BidQH360;

        /// <summary>用户设置的节与键名。</summary>
        public static AppGlobalContext Context { get; } = new AppGlobalContext();

        /// <summary>产品的启动方式（199 为嵌在微编中启动）。</summary>
        public static int EProductStartType { get; set; }

        /// <summary>用户上次打开的账户（用户设置中读出）。</summary>
        public static long DefaultLoadKey { get; set; }

        /// <summary>
        /// 试用用户：没有取得本产品的权限明细（UserProductPermission）时为试用，试用的功能受限。
        /// </summary>
        public static bool IsTrial
        {
            get { return UserProductPermission == null; }
        }

        /// <summary>“关于我们”的内容（启动时在线取一次）。</summary>
        public static List<AboutData> SoftAboutUs { get; set; }

        /// <summary>转化数据的列按哪个账户显示（切换账户时设置）。</summary>
        public static long ConvPermissionAccountId { get; private set; }

        /// <summary>切换账户后记下转化列所属的账户。</summary>
        public static void SetConvPermission(long accountId)
        {
            ConvPermissionAccountId = accountId;
        }

        /// <summary>当前页面所开的账户（没有时为 null）。</summary>
        public static MBidAccount CurrentAccount
        {
            get
            {
                Pro.Bidding.SQLite.DBKey key = Pro.BidQH360.Client.BidKeyword.SetMainManager.CurrentDBKey;
                long id;
                return key != null && long.TryParse(key.Key, out id) ? GetCurrentAccount(id) : null;
            }
        }
    }
}
