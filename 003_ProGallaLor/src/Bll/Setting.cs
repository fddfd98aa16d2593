/*
 * Holds the single data-access objects that the business classes call, one static field per
 * interface, each created by its field initializer the first time Setting is used. Because the
 * class is internal, only code in the same assembly can reach these fields. Changing which
 * implementation is used means changing the initializer here.
 */
using Pro.GallaLor.Dal;
using Pro.GallaLor.Interface;

namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// 默认配置文件
    /// </summary>
    class Setting
    {
        /// <summary>
        /// 自定义数据库接口
        /// </summary>
        internal static ICustomDbOper iCustomDbOper = new CustomDbOper();
        /// <summary>
        /// 获取物理账户接口
        /// </summary>
        internal static IAccount iBaiduAccount = new DAccount();

        /// <summary>
        /// 获取物理单元接口
        /// </summary>
        internal static IGroup iBaiduGroup = new DGroup();

        /// <summary>
        /// 获取物理创意接口
        /// </summary>
        internal static IIdea iBaiduIdea = new DIdea();

        /// <summary>
        /// 获取物理关键词接口
        /// </summary>
        internal static IKeyWord iBaiduKeyword = new DKeyWord();

        /// <summary>
        /// 获取物理计划接口
        /// </summary>
        internal static IPlan iBaiduPlan = new DPlan();

        /// <summary>
        /// 获取推广组类型物理链接地址接口
        /// </summary>
        internal static ISublink iBaiduSublink = new DSublink();

        /// <summary>
        /// 获取移动端推广组物理链接地址接口
        /// </summary>
        internal static IMobileSublink iBaiduMobileSublink = new DMobileSublink();

        /// <summary>
        /// BAccountReport uses this instance both to get connections and to run the account
        /// aggregate queries.
        /// </summary>
        internal static IAccountReport iAccountReport = new DAccountReport();

        /// <summary>
        /// If any of these constructors throws, static initialization of Setting fails and each
        /// later access raises TypeInitializationException. The business methods catch that
        /// exception and return their fallback values.
        /// </summary>
        internal static IPlanReport iPlanReport = new DPlanReport();

        internal static IGroupReport iGroupReport = new DGroupReport();

        internal static IKeywordReport iKeywordReport = new DKeywordReport();

        internal static IIdeaReport iIdeaReport = new DIdeaReport();

        internal static IRegionReport iRegionReport = new DRegionReport();

        internal static IQuerywordReport iQuerywordReport = new DQuerywordReport();
    }
}
