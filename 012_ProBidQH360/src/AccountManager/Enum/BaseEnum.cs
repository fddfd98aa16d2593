/*
 * Collects the enumerations that the account manager shares. They cover import modes, keyword
 * match types, pause state, item kinds per ad platform, menus and navigation, exit behaviour,
 * pricing steps, analysis date ranges, upload steps and language. All of them are nested in
 * BaseEnum, so callers write BaseEnum.Name. Several attach screen text through AttachBinderData,
 * and the navigation entries also attach an icon file name, so each number and its label are
 * declared together.
 */
using Pro.Common;
using System;

namespace Pro.BidQH360.AccountManager.Enum
{
    public class BaseEnum
    {
        /// <summary>
        /// AddAndEdit holds 3, the same number as Add | Edit (1 | 2), so a value built by OR-ing
        /// Add and Edit equals AddAndEdit.
        /// </summary>
        public enum ImportType
        {
            Null = 0,
            Add = 1,
            Edit = 2,
            AddAndEdit = 3
        }

        /// <summary>
        /// Null at 0 is what a default or unassigned value of this type holds, so it stands for no
        /// match type chosen.
        /// </summary>
        public enum ProMathEnum
        {
            Null = 0,
            Exacet = 1,    //精确匹配
            Widely = 2,     //智能广泛
            Group = 3       //分组广泛
        }


        /// <summary>
        /// Null at 0 covers the unset case, and Star, the enabled state, is numbered 2 rather than
        /// 1.
        /// </summary>
        public enum ProPauseEnum
        {
            Null = 0,
            Pause = 1,    //暂停
            Star = 2     //启用
        }

        /// <summary>
        /// Keep is 0, so a default Describe2Enum value means keep.
        /// </summary>
        public enum Describe2Enum
        {
            [AttachBinderData("保留")]
            Keep = 0,
            [AttachBinderData("忽略")]
            Ignore = 1
        }

        /// <summary>
        /// Because it is private and nested, only code inside BaseEnum can name it; its values run
        /// from 0 to 10 without gaps.
        /// </summary>
        private enum DataType
        {
            [AttachBinderData("账户")]
            Account = 0,

            [AttachBinderData("计划")]
            Plan = 1,

            [AttachBinderData("分组")]
            Group = 2,

            [AttachBinderData("关键词")]
            Keyword = 3,

            [AttachBinderData("创意")]
            Idea = 4,

            [AttachBinderData("子链")]
            Sublink = 5,

            [AttachBinderData("电话")]
            Phone = 6,

            [AttachBinderData("调价设置_关键词")]
            PriceOptionKeyword = 7,

            [AttachBinderData("调价设置_文件夹")]
            PriceOptionFolder = 8,

            [AttachBinderData("调价任务")]
            PriceTask = 9,

            [AttachBinderData("调价分析")]
            PriceAnalysis = 10
        }

        /// <summary>
        /// Values are packed in blocks of 16. The high hex digit picks the platform block (0x0
        /// Sogou*, 0x1 Baidu*, 0x2 QH360*, 0x3 Shenma* members), and the low digit gives the kind:
        /// account 0, plan 1, group 2, idea 3, keyword 4. For example, BaiduKeyword is 0x14 = 20;
        /// 20 / 16 = 1 gives the Baidu block and 20 % 16 = 4 gives keyword.
        /// </summary>
        public enum ItemType
        {
            #region  搜狗

            [AttachBinderData("账户")]
            SogouAccount = 0x0000,

            [AttachBinderData("推广计划")]
            SogouPlan = 0x0001,

            [AttachBinderData("推广组")]
            SogouGroup = 0x0002,

            [AttachBinderData("创意")]
            SogouIdea = 0x0003,

            [AttachBinderData("关键词")]
            SogouKeyword = 0x0004,

            // 16进制的10是16
            #endregion

            #region  百度

            [AttachBinderData("账户")]
            BaiduAccount = 0x0010,

            [AttachBinderData("推广计划")]
            BaiduPlan = 0x0011,

            [AttachBinderData("推广组")]
            BaiduGroup = 0x0012,

            [AttachBinderData("创意")]
            BaiduIdea = 0x0013,

            [AttachBinderData("关键词")]
            BaiduKeyword = 0x0014,

            [AttachBinderData("子链")]
            BaiduSublink = 0x0015,

            [AttachBinderData("移动子链")]
            BaiduMobileSublink = 0x0016,
            // 16进制的20是32
            #endregion

            #region  360

            [AttachBinderData("账户")]
            QH360Account = 0x0020,

            [AttachBinderData("推广计划")]
            QH360Plan = 0x0021,

            [AttachBinderData("推广组")]
            QH360Group = 0x0022,

            [AttachBinderData("创意")]
            QH360Idea = 0x0023,

            [AttachBinderData("关键词")]
            QH360Keyword = 0x0024,
            /// <summary>
            /// KEYWORD is an alias with the same value, 0x24 (36), as QH360Keyword. With two names
            /// on one value, Enum.ToString and Enum.GetName may return either name, so lookups by
            /// name cannot count on which one comes back.
            /// </summary>
            KEYWORD = QH360Keyword,

            [AttachBinderData("子链")]
            QH360Sublink = 0x0025,
            [AttachBinderData("比翼图片")]
            QH360Image = 0x0026,

            [AttachBinderData("移动电话")]
            QH360Phone = 0x0027,

            [AttachBinderData("移动比翼子链")]
            QH360MobileSublink = 0x0028,

            [AttachBinderData("移动比翼图片")]
            QH360MobileImage = 0x0029,

            /// <summary>
            /// QH360FengWu is 0x43 (67), outside the 0x20 block of the other QH360 members, so the
            /// high-digit rule puts it in the 0x40 block.
            /// </summary>
            [AttachBinderData("凤舞高级创意")]
            QH360FengWu = 0x0043,


            // 16进制的30是48
            #endregion

            #region  神马
            [AttachBinderData("账户")]
            ShenmaAccount = 0x0030,

            [AttachBinderData("推广计划")]
            ShenmaPlan = 0x0031,

            [AttachBinderData("推广组")]
            ShenmaGroup = 0x0032,

            [AttachBinderData("推广创意")]
            ShenmaIdea = 0x0033,

            [AttachBinderData("关键词")]
            ShenmaKeyword = 0x0034,

            [AttachBinderData("推广子链")]
            ShenmaSublink = 0x0035,

            [AttachBinderData("推广电话")]
            ShenmaPhone = 0x0036,

            [AttachBinderData("APP")]
            ShenmaAPP = 0x0037,
            
            [AttachBinderData("Bidding")]
            Bidding = 0x0038,

            //新增创意样式
            [AttachBinderData("图文强样式")]
            ShenmaAdvanceCss = 0x0039,

            /// <summary>
            /// The Shenma values run past their block here. After 0x39 they jump to 0x40–0x42,
            /// skipping 0x3A–0x3F, so these three share the 0x40 range with QH360FengWu.
            /// </summary>
            [AttachBinderData("APP强样式")]
            ShenmaAdvanceAPP = 0x0040,

            [AttachBinderData("黄金地带")]            
            ShenmaAdvanceGolden = 0x0041,

            [AttachBinderData("图文双子链")]
            ShenmaAdvanceImgLink = 0x0042,
            #endregion
        }

        /// <summary>
        /// 菜单类型
        /// </summary>
        public enum MenuEnum
        {
            /// <summary>
            /// The home page is 0 here, while NacigateState gives the same screens different
            /// numbers.
            /// </summary>
            HomeMenu = 0,      //首页
            AccountMenu = 1,   //账户管理
            PriceMenu = 2,     //竞价设置
            KeywordMenu = 3,   //关键词
            IdeaMenu = 4,      //创意
            AnalysisMenu = 5,  //数据分析
            CompeteMenu = 6,   //竞争对手
            ReportMenu = 7,    //生成报告
            PhysicalMenu = 8   //账户体检

        }

        /// <summary>
        /// 导航二级菜单
        /// </summary>
        public enum NavigateMenuEnum
        {
            #region 账户管理

            #region 导入导出

            /// <summary>
            /// Each attribute carries a label followed by an icon file name. Values are assigned
            /// explicitly and run from 0 to 20 without gaps across all the menu groups.
            /// </summary>
            [AttachBinderData("导入信息", "icon_navigate_account_import.png")]
            ManagerImport = 0,       //导入

            [AttachBinderData("导出信息", "icon_navigate_account_export.png")]
            ManagerExport = 1,       //导出

            #endregion

            #region 账户下载

            [AttachBinderData("下载账户", "icon_navigate_account_download.png")]
            ManagerDownload = 2,     //账户下载

            [AttachBinderData("上传更新", "icon_navigate_account_update.png")]
            ManagerUpload = 3,       //账户上传

            #endregion

            #endregion

            #region 竞价设置

            [AttachBinderData("竞价设置", "icon_navigate_price_option.png")]
            PriceOption = 4,         //竞价设置

            [AttachBinderData("竞价监控", "icon_navigate_price_control.png")]
            PriceMonitor = 5,        //竞价监控

            /// <summary>
            /// PriceAnalysis (6) and AnalysisPrice (8) share the same label text and differ only in
            /// icon file and value, so the label alone does not identify the member.
            /// </summary>
            [AttachBinderData("竞价分析", "icon_navigate_price_analysis.png")]
            PriceAnalysis = 6,       //竞价分析

            #endregion

            #region 数据分析

            [AttachBinderData("账户分析", "icon_navigate_analysis_account.png")]
            AnalysisAccount = 7,     //账户分析

            [AttachBinderData("竞价分析", "icon_navigate_analysis_price.png")]
            AnalysisPrice = 8,       //竞价分析

            [AttachBinderData("匹配模式", "icon_navigate_analysis_math.png")]
            AnalysisMathType = 9,    //匹配模式修改

            [AttachBinderData("点击率分析", "icon_navigate_analysis_ctr.png")]
            AnalysisClicks = 10,      //点击率分析

            [AttachBinderData("质量度分析", "icon_navigate_analysis_quality.png")]
            AnalysisQuality = 11,    //质量度分析

            [AttachBinderData("平均排名", "icon_navigate_analysis_rank.png")]
            AnalysisRank = 12,       //平均排名

            #endregion

            #region 竞争对手

            [AttachBinderData("监控组", "icon_navigate_compete_group.png")]
            CompeteGroup = 13,      //监控组

            [AttachBinderData("竞争对手", "icon_navigate_compete_enemy.png")]
            CompeteRival = 14,      //竞争对手

            #endregion

            #region 生成报告

            [AttachBinderData("关键词报告", "icon_navigate_report_keyword.png")]
            ReportKeyword = 15,     //关键词报告

            [AttachBinderData("账户报告", "icon_navigate_report_account.png")]
            ReportAccount = 16,     //账户报告

            [AttachBinderData("竞价报告", "icon_navigate_report_compete.png")]
            ReportPrice = 17,       //竞价报告

            [AttachBinderData("体检报告", "icon_navigate_report_default.png")]
            ReportPhysical = 18,     //账户体检报告

            #endregion

            #region 账户体检

            [AttachBinderData("账户体检", "icon_navigate_physical_start.png")]
            PhysicalAccount = 19,    //账户体检

            [AttachBinderData("提醒保姆", "icon_navigate_physical_nanny.png")]
            PhysicalNanny = 20       //提醒保姆

            #endregion
        }

        /// <summary>
        /// 导航当前状态
        /// </summary>
        public enum NacigateState
        {
            /// <summary>
            /// Unlike MenuEnum, Manage is 0 and HomePage is 1, while Price through Physical match
            /// MenuEnum's 2 to 8. Casting a MenuEnum value to this type therefore swaps home and
            /// account management; 9 and 10 have no MenuEnum counterpart.
            /// </summary>
            Manage = 0,          //账户管理
            HomePage = 1,        //首页
            Price = 2,           //竞价
            Keyword = 3,         //关键词
            Idea = 4,            //创意
            Analysis = 5,        //数据分析
            Compete = 6,         //竞争对手
            Report = 7,          //生成报告
            Physical = 8,        //账户体检
            OptimizationAnalysis = 9,//优化分析
            BiddingMonitor = 10  //竞价监控
        }


        public enum ExitType
        {
            /// <summary>
            /// Numbering starts at 1, so default(ExitType) is 0, which names no member.
            /// </summary>
            Exit = 1, //退出
            Min = 2  //最小化到托盘
        }

        public enum GuideEnum
        {
            GuideHome = 0,
            GuideManager = 1,
            GuidePrice = 2
        }
        /// <summary>
        /// 出价单位
        /// </summary>
        public enum PriceUnit
        {
            /// <summary>
            /// None at 0 is the default; Percent and Yuan say whether a price amount is a
            /// percentage or a sum in yuan.
            /// </summary>
            None = 0,

            Percent = 1,

            Yuan = 2,
        }

        /// <summary>
        /// 调价方向
        /// </summary>
        public enum PriceStepDirection
        {
            None = 0,
            Up   = 1,
            Down = 2
        }

        public enum AnalysisDate
        { 
            /// <summary>
            /// Values are positions in the date list, not day counts: SevenDay is 2, and HalfMonth,
            /// labelled as fourteen days, is 3.
            /// </summary>
            [AttachBinderData("昨天")]
            YesterDay = 0,            //昨天
            [AttachBinderData("过去3天")]
            ThreeDay = 1,               //过去3天
            [AttachBinderData("过去7天")]
            SevenDay = 2,               //过去7天
            [AttachBinderData("过去14天")]
            HalfMonth = 3,              //过去14天
            [AttachBinderData("过去30天")]
            Month = 4                    //过去30天
        }

        public enum UploadStep
        {
            SelectPlan = 1,
            Uploading = 2
        }

        /// <summary>
        /// Like ExitType, it starts at 1, so a zero value matches neither language.
        /// </summary>
        public enum Language
        {
            /// <summary>
            /// 简体中文
            /// </summary>
            Chinese = 1,
            /// <summary>
            /// 英文
            /// </summary>
            English = 2
        }

    }
}
