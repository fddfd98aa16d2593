/*
 * Keeps the bidding client's settings in INI files named bid.ini and reads and writes them through
 * IniFileHelper. Application-wide values (temporary user data, the application setting and search
 * history) go to a Setting folder under the application base directory. Per-user values go under
 * ManagerFile.CurrentUserDataPath, and most of their keys carry DBKey.UserNameIndex as a suffix.
 * Structured values are serialized with MyJson and passed through MyEncryptor.Local before
 * writing, and the reverse happens on reading. The grid column layout is loaded lazily into a
 * static cache, migrated by CheckUpgrade through versions 300, 400 and 500, and saved back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding;
using Pro.Common;
using Pro.Common.FileHelper;
using Pro.Bidding.SQLite;
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;
using Pro.BidSogou.Common.BidSogouLog;
using SogouLog = Pro.BidSogou.Common.BidSogouLog.BidSogou;
using SogouCommonLog = Pro.BidSogou.Common.BidSogouLog.Common;

namespace Pro.Bidding.Common
{
    public class AppSystemCofig
    {
        /// <summary>
        /// Cache for GetRCookiesConfig. An empty list means the field list has not been read yet,
        /// so the next call goes to the file. SetCookiesIsOpen resets it to empty, which forces
        /// that reread.
        /// </summary>
        private static List<string> queryExcludedFields = new List<string> { };

        /// <summary>
        /// Null until the ColumnUserSelfDictionary getter first fills it. UpgradeColumnSet replaces
        /// it outright in its 300 and 500 steps.
        /// </summary>
        private static Dictionary<string, MColumnSetItem> columnUserSelfDictionary = null;

        /// <summary>
        /// Columns that an upgrade step switches to visible, keyed by upgrade version. The 300 step
        /// looks names up with List.Contains, so each name must match a layout key exactly,
        /// including case.
        /// </summary>
        private static Dictionary<int, List<string>> upgradeVisibleColumns = new Dictionary<int, List<string>>
        {
            {
                300,
                new List<string>{
                    "BKUpdateTime", "BKDescription", "BKDayBudget", "BKYesterdayCost", "BKCost", "BKOCPXCost",
                    "BKYesterdayOCPXCost", "BKOCPCCost", "BKYesterdayOCPCCost", "BKClick", "BKImpression", "BKCarouselImpression"
                }},
            {
                400,
                new List<string>{"BKClickOrderRate", "BKCPC", "BKConversionsRate", "BKImpressionConversionsRate",
                                 "BKOrderRate", "BKOrderCarouselRate", "BKIntentionLead"
                }}
        };

        /// <summary>
        /// Upgrade steps in the order CheckUpgrade applies them. The list must stay ascending,
        /// because CheckUpgrade records the last step it ran as the saved version. An out-of-order
        /// entry would save a number lower than the highest step that actually ran.
        /// </summary>
        private static List<int> upgradeVersions = new List<int> { 300, 400, 500 };


        /// <summary>
        /// Builds the factory column layout for the results grid. Every key equals its item's
        /// ColumnName, and Index runs from 1 to 92 in insertion order. Visible and Width are the
        /// values a new user starts with. A column added here reaches users who already have a
        /// saved layout only through an upgrade step that merges missing defaults, as the 400 step
        /// of UpgradeColumnSet does.
        /// </summary>
        static Dictionary<string, MColumnSetItem> CreateColumnDefaultDictionary()
        {
            // Each DisplayName is a label followed by the column name in angle brackets.
            var dictionary = new Dictionary<string, MColumnSetItem>
            {
                {"SogouId",new MColumnSetItem(){ ColumnName="SogouId",DisplayName="搜狗ID<SogouId>",Index=1,Visible=true,Width=87 }},
                {"BaseSogouId",new MColumnSetItem(){ ColumnName="BaseSogouId",DisplayName="基础搜狗ID<BaseSogouId>",Index=2,Visible=true,Width=87 }},
                {"CampaignName",new MColumnSetItem(){ ColumnName="CampaignName",DisplayName="推广计划名称<CampaignName>",Index=3,Visible=true,Width=180 }},
                {"AdGroupName",new MColumnSetItem(){ ColumnName="AdGroupName",DisplayName="推广组名称<AdGroupName>",Index=4,Visible=true,Width=130 }},
                {"BKAddTime",new MColumnSetItem(){ ColumnName="BKAddTime",DisplayName="加入出价时间<BKAddTime>",Index=5,Visible=false,Width=130 }},
                {"BKUpdateTime",new MColumnSetItem(){ ColumnName="BKUpdateTime",DisplayName="最近调价时间<BKUpdateTime>",Index=6 ,Visible=true,Width=100}},
                {"BKDescription",new MColumnSetItem(){ ColumnName="BKDescription",DisplayName="出价说明<BKDescription>",Index=7 ,Visible=true,Width=100}},
                {"BKDayBudget",new MColumnSetItem(){ ColumnName="BKDayBudget",DisplayName="出价分组预算<BKDayBudget>",Index=8 ,Visible=true,Width=100}},
                {"BKYesterdayCost",new MColumnSetItem(){ ColumnName="BKYesterdayCost",DisplayName="昨日消费<BKYesterdayCost>",Index=9 ,Visible=true,Width=100}},
                {"BKCost",new MColumnSetItem(){ ColumnName="BKCost",DisplayName="消费<BKCost>",Index=10 ,Visible=true,Width=100}},
                {"BKOCPXCost",new MColumnSetItem(){ ColumnName="BKOCPXCost",DisplayName="ocpx消费<BKOCPXCost>",Index=11 ,Visible=true,Width=100}},
                {"BKYesterdayOCPXCost",new MColumnSetItem(){ ColumnName="BKYesterdayOCPXCost",DisplayName="昨日ocpx消费<BKYesterdayOCPXCost>",Index=12 ,Visible=true,Width=100}},
                {"BKOCPCCost",new MColumnSetItem(){ ColumnName="BKOCPCCost",DisplayName="OCPC消费<BKOCPCCost>",Index=13 ,Visible=true,Width=100}},
                {"BKYesterdayOCPCCost",new MColumnSetItem(){ ColumnName="BKYesterdayOCPCCost",DisplayName="昨日OCPC消费<BKYesterdayOCPCCost>",Index=14 ,Visible=true,Width=100}},
                {"BKClick",new MColumnSetItem(){ ColumnName="BKClick",DisplayName="点击数<BKClick>",Index=15 ,Visible=true,Width=100}},
                {"BKImpression",new MColumnSetItem(){ ColumnName="BKImpression",DisplayName="展现数<BKImpression>",Index=16 ,Visible=true,Width=100}},
                {"BKCarouselImpression",new MColumnSetItem(){ ColumnName="BKCarouselImpression",DisplayName="轮播展现数<BKCarouselImpression>",Index=17 ,Visible=true,Width=100}},
                {"BKEffectiveImpression",new MColumnSetItem(){ ColumnName="BKEffectiveImpression",DisplayName="有效展现数<BKEffectiveImpression>",Index=18 ,Visible=false,Width=100}},
                {"BKOrderNumber",new MColumnSetItem(){ ColumnName="BKOrderNumber",DisplayName="成单数<BKOrderNumber>",Index=19 ,Visible=false,Width=100}},
                {"BKOrderAmount",new MColumnSetItem(){ ColumnName="BKOrderAmount",DisplayName="成单额(元)<BKOrderAmount>",Index=20 ,Visible=false,Width=100}},
                {"BKConversionQuantity",new MColumnSetItem(){ ColumnName="BKConversionQuantity",DisplayName="转化数<BKConversionQuantity>",Index=21 ,Visible=false,Width=100}},
                {"BKInformationQuantity",new MColumnSetItem(){ ColumnName="BKInformationQuantity",DisplayName="提交有效信息量<BKInformationQuantity>",Index=22 ,Visible=false,Width=100}},
                {"BKClickOrderRate",new MColumnSetItem(){ ColumnName="BKClickOrderRate",DisplayName="订单转化率(%)<BKClickOrderRate>",Index=23 ,Visible=true,Width=100}},
                {"BKClickRate",new MColumnSetItem(){ ColumnName="BKClickRate",DisplayName="点击率(%)<BKClickRate>",Index=24 ,Visible=false,Width=100}},
                {"BKCPC",new MColumnSetItem(){ ColumnName="BKCPC",DisplayName="点击均价(元)<BKCPC>",Index=25 ,Visible=true,Width=100}},
                {"BKKeywordClickRate",new MColumnSetItem(){ ColumnName="BKKeywordClickRate",DisplayName="前20词点击均价(元)<BKKeywordClickRate>",Index=26 ,Visible=false,Width=100}},
                {"BKConversionsRate",new MColumnSetItem(){ ColumnName="BKConversionsRate",DisplayName="转化率(%)<BKConversionsRate>",Index=27 ,Visible=true,Width=100}},
                {"BKCPCCoversions",new MColumnSetItem(){ ColumnName="BKCPCCoversions",DisplayName="点击转化成本(元)<BKCPCCoversions>",Index=28 ,Visible=false,Width=100}},
                {"BKImpressionConversionsRate",new MColumnSetItem(){ ColumnName="BKImpressionConversionsRate",DisplayName="展现转化率(%)<BKImpressionConversionsRate>",Index=29 ,Visible=true,Width=100}},
                {"BKImpressionConversionsCarouselRate",new MColumnSetItem(){ ColumnName="BKImpressionConversionsCarouselRate",DisplayName="轮播展现转化率(%)<BKImpressionConversionsCarouselRate>",Index=30 ,Visible=false,Width=100}},
                {"BKCPASogou",new MColumnSetItem(){ ColumnName="BKCPASogou",DisplayName="转化成本(元)<BKCPASogou>",Index=31 ,Visible=false,Width=100}},
                {"BKCarouselImpressionRate",new MColumnSetItem(){ ColumnName="BKCarouselImpressionRate",DisplayName="轮播展现转化率(%)<BKCarouselImpressionRate>",Index=32 ,Visible=false,Width=100}},
                {"BKOrderRate",new MColumnSetItem(){ ColumnName="BKOrderRate",DisplayName="订单转化率(%)<BKOrderRate>",Index=33 ,Visible=true,Width=100}},
                {"BKOrderCost",new MColumnSetItem(){ ColumnName="BKOrderCost",DisplayName="订单成本(元)<BKOrderCost>",Index=34 ,Visible=false,Width=100}},
                {"BKOrderCarouselRate",new MColumnSetItem(){ ColumnName="BKOrderCarouselRate",DisplayName="轮播订单转化率(%)<BKOrderCarouselRate>",Index=35 ,Visible=true,Width=100}},
                {"BKOrderCarouselCost",new MColumnSetItem(){ ColumnName="BKOrderCarouselCost",DisplayName="轮播订单成本(元)<BKOrderCarouselCost>",Index=36 ,Visible=false,Width=100}},
                {"BKIntentionLead",new MColumnSetItem(){ ColumnName="BKIntentionLead",DisplayName="意向线索<BKIntentionLead>",Index=37 ,Visible=true,Width=100}},
                {"BKIntentionLeadRadio",new MColumnSetItem(){ ColumnName="BKIntentionLeadRadio",DisplayName="意向线索转化率(%)<BKIntentionLeadRadio>",Index=38 ,Visible=false,Width=100}},
                {"BKIntentionLeadCost",new MColumnSetItem(){ ColumnName="BKIntentionLeadCost",DisplayName="意向线索成本(元)<BKIntentionLeadCost>",Index=39 ,Visible=false,Width=100}},
                {"BKSignUpIntentionRate",new MColumnSetItem(){ ColumnName="BKSignUpIntentionRate",DisplayName="报名/意向线索转化率(%)<BKSignUpIntentionRate>",Index=40 ,Visible=false,Width=100}},
                {"BKValidCostPercent",new MColumnSetItem(){ ColumnName="BKValidCostPercent",DisplayName="有效消耗占比(%)<BKValidCostPercent>",Index=41 ,Visible=false,Width=100}},
                {"BKVerificationClickRate",new MColumnSetItem(){ ColumnName="BKVerificationClickRate",DisplayName="验证点击率<BKVerificationClickRate>",Index=42 ,Visible=false,Width=100}},
                {"BKBounceRate",new MColumnSetItem(){ ColumnName="BKBounceRate",DisplayName="跳失率<BKBounceRate>",Index=43 ,Visible=false,Width=100}},
                {"BKSignUpCost",new MColumnSetItem(){ ColumnName="BKSignUpCost",DisplayName="报名成本(元)<BKSignUpCost>",Index=44 ,Visible=false,Width=100}},
                {"BKEffectiveConversionsCost",new MColumnSetItem(){ ColumnName="BKEffectiveConversionsCost",DisplayName="有效点击转化成本(元)<BKEffectiveConversionsCost>",Index=45 ,Visible=false,Width=100}},
                {"BKCPMSogou",new MColumnSetItem(){ ColumnName="BKCPMSogou",DisplayName="千次展现成本(元)<BKCPMSogou>",Index=46 ,Visible=false,Width=100}},
                {"BKConversionsCarouselRate",new MColumnSetItem(){ ColumnName="BKConversionsCarouselRate",DisplayName="轮播展现转化率(%)<BKConversionsCarouselRate>",Index=47 ,Visible=false,Width=100}},
                {"BKPhoneCalledNumber",new MColumnSetItem(){ ColumnName="BKPhoneCalledNumber",DisplayName="电话拨打量<BKPhoneCalledNumber>",Index=48 ,Visible=false,Width=100}},
                {"BKClickOrderCityRate",new MColumnSetItem(){ ColumnName="BKClickOrderCityRate",DisplayName="市级订单转化率(%)<BKClickOrderCityRate>",Index=49 ,Visible=false,Width=100}},
                {"BKClickOrderNationalRate",new MColumnSetItem(){ ColumnName="BKClickOrderNationalRate",DisplayName="省级订单转化率(%)<BKClickOrderNationalRate>",Index=50 ,Visible=false,Width=100}},
                {"BKValidConversionsRate",new MColumnSetItem(){ ColumnName="BKValidConversionsRate",DisplayName="有效点击转化率(%)<BKValidConversionsRate>",Index=51 ,Visible=false,Width=100}},
                {"BKPhoneNumberLeadRadio",new MColumnSetItem(){ ColumnName="BKPhoneNumberLeadRadio",DisplayName="有效电话线索转化率(%)<BKPhoneNumberLeadRadio>",Index=52 ,Visible=false,Width=100}},
                {"BKPhoneValidCallRate",new MColumnSetItem(){ ColumnName="BKPhoneValidCallRate",DisplayName="电话接通率(%)<BKPhoneValidCallRate>",Index=53 ,Visible=false,Width=100}},
                {"BKBirthClewValidLeadRate",new MColumnSetItem(){ ColumnName="BKBirthClewValidLeadRate",DisplayName="有效表单线索转化率(%)<BKBirthClewValidLeadRate>",Index=54 ,Visible=false,Width=100}},
                {"BKConversionPreview",new MColumnSetItem(){ ColumnName="BKConversionPreview",DisplayName="预约量<BKConversionPreview>",Index=55 ,Visible=false,Width=100}},
                {"BKConversionPreviewRate",new MColumnSetItem(){ ColumnName="BKConversionPreviewRate",DisplayName="预约线索转化率(%)<BKConversionPreviewRate>",Index=56 ,Visible=false,Width=100}},
                {"BKConversionPreviewCost",new MColumnSetItem(){ ColumnName="BKConversionPreviewCost",DisplayName="预约成本(元)<BKConversionPreviewCost>",Index=57 ,Visible=false,Width=100}},
                {"BKSignUpIntentionCost",new MColumnSetItem(){ ColumnName="BKSignUpIntentionCost",DisplayName="报名/意向线索成本(元)<BKSignUpIntentionCost>",Index=58 ,Visible=false,Width=100}},
                {"BKReserveImpressionConversionsRate",new MColumnSetItem(){ ColumnName="BKReserveImpressionConversionsRate",DisplayName="预约线索/展现转化率(%)<BKReserveImpressionConversionsRate>",Index=59 ,Visible=false,Width=100}},
                {"BKReserveClickConversionsRate",new MColumnSetItem(){ ColumnName="BKReserveClickConversionsRate",DisplayName="预约线索/点击转化率(%)<BKReserveClickConversionsRate>",Index=60 ,Visible=false,Width=100}},
                {"BKEffectLeadRadio",new MColumnSetItem(){ ColumnName="BKEffectLeadRadio",DisplayName="有效线索转化率(%)<BKEffectLeadRadio>",Index=61 ,Visible=false,Width=100}},
                {"BKEffectLeadCost",new MColumnSetItem(){ ColumnName="BKEffectLeadCost",DisplayName="有效线索成本(元)<BKEffectLeadCost>",Index=62 ,Visible=false,Width=100}},
                {"BKEffectClickLeadRadio",new MColumnSetItem(){ ColumnName="BKEffectClickLeadRadio",DisplayName="有效线索/点击转化率(%)<BKEffectClickLeadRadio>",Index=63 ,Visible=true,Width=86}},
                {"BKEffectShowLeadRadio",new MColumnSetItem(){ ColumnName="BKEffectShowLeadRadio",DisplayName="有效线索/展现转化率(%)<BKEffectShowLeadRadio>",Index=64 ,Visible=true,Width=96}},
                {"BKOCPCPrice",new MColumnSetItem{ ColumnName="BKOCPCPrice",DisplayName="出价均价(元)<BKOCPCPrice>",Index=65 ,Visible=true,Width=112 }},
                {"BKOCPCPriceToClk",new MColumnSetItem(){ ColumnName="BKOCPCPriceToClk",DisplayName="点击溢价占比(%)<BKOCPCPriceToClk>",Index=66 ,Visible=true,Width=120 }},
                {"BKOCPCPriceToDeepClk",new MColumnSetItem(){ ColumnName="BKOCPCPriceToDeepClk",DisplayName="深度点击溢价占比(%)<BKOCPCPriceToDeepClk>",Index=67 ,Visible=true,Width=110 }},
                {"BKOCPXBid",new MColumnSetItem(){ ColumnName="BKOCPXBid",DisplayName="出价(元)<BKOCPXBid>",Index=68 ,Visible=true,Width=80 }},
                {"BKPriceOffsetRatio",new MColumnSetItem(){ ColumnName="BKPriceOffsetRatio",DisplayName="出价与行业均价(单元格)浮动(%)<BKPriceOffsetRatio>",Index=69 ,Visible=true,Width=120 }},
                {"BKFlowPackageName",new MColumnSetItem(){ ColumnName="BKFlowPackageName",DisplayName="流量包名<BKFlowPackageName>",Index=70 ,Visible=true,Width=300 }},
                {"BKLinkState",new MColumnSetItem(){ ColumnName="BKLinkState",DisplayName="调价计划<BKLinkState>",Index=71 ,Visible=true,Width=100}},
                {"BKOCPCPriceMatch",new MColumnSetItem(){ ColumnName="BKOCPCPriceMatch",DisplayName="出价(元)<BKOCPCPriceMatch>",Index=72 ,Visible=true,Width=107}},
                {"BKLinkStateMatch",new MColumnSetItem(){ ColumnName="BKLinkStateMatch",DisplayName="智能关键词分组<BKLinkStateMatch>",Index=73 ,Visible=true,Width=154 }},
                {"BKDeepExposedCost",new MColumnSetItem(){ ColumnName="BKDeepExposedCost",DisplayName="深度曝光实时消费<BKDeepExposedCost>",Index=74 ,Visible=true,Width=100 }},
                {"BKDeepExposedOrder",new MColumnSetItem(){ ColumnName="BKDeepExposedOrder",DisplayName="深度曝光成单数<BKDeepExposedOrder>",Index=75 ,Visible=true,Width=100 }},
                {"BKDeepExposedOrderCost",new MColumnSetItem(){ ColumnName="BKDeepExposedOrderCost",DisplayName="深度曝光成单成本<BKDeepExposedOrderCost>",Index=76 ,Visible=true,Width=110 }},
                {"BKProgrammeService",new MColumnSetItem(){ ColumnName="BKProgrammeService",DisplayName="方案服务费<BKProgrammeService>",Index=77 ,Visible=true,Width=100 }},
                {"BKSmartKeywordRatio",new MColumnSetItem(){ ColumnName="BKSmartKeywordRatio",DisplayName="灵犀词点击占比(%)<BKSmartKeywordRatio>",Index=78 ,Visible=true,Width=100 }},

                {"BKSmartKeywordBid",new MColumnSetItem(){ ColumnName="BKSmartKeywordBid",DisplayName="灵犀词均价(500个词匹配计划)(元)<BKSmartKeywordBid>",Index=79 ,Visible=true,Width=125 }},
                {"BKDeepExposedOrderNumberTotal",new MColumnSetItem(){ ColumnName="BKDeepExposedOrderNumberTotal",DisplayName="深度曝光渠道总转化量<BKDeepExposedOrderNumberTotal>",Index=80 ,Visible=true,Width=100 }},
                {"BKLeadsImpressionConversionsRate",new MColumnSetItem(){ ColumnName="BKLeadsImpressionConversionsRate",DisplayName="线索/展现转化率(%)<BKLeadsImpressionConversionsRate>",Index=81 ,Visible=true,Width=123 }},
                {"BKCommunicationsClick",new MColumnSetItem(){ ColumnName="BKCommunicationsClick",DisplayName="一键沟通回点<BKCommunicationsClick>",Index=82 ,Visible=false,Width=100 }},
                {"BKReachPhoneNumber",new MColumnSetItem(){ ColumnName="BKReachPhoneNumber",DisplayName="电话接通数<BKReachPhoneNumber>",Index=83 ,Visible=true,Width=100 }},
                {"BKEffectPhoneNumberLeadRadio",new MColumnSetItem(){ ColumnName="BKEffectPhoneNumberLeadRadio",DisplayName="有效电话线索量<BKEffectPhoneNumberLeadRadio>",Index=84 ,Visible=false,Width=100 }},
                {"BKIndustryBidAdjustingRate",new MColumnSetItem(){ ColumnName="BKIndustryBidAdjustingRate",DisplayName="计划统一溢价系数(%)<BKIndustryBidAdjustingRate>",Index=85 ,Visible=true,Width=100 }},
                {"BKSumExposedOrderRadio",new MColumnSetItem(){ ColumnName="BKSumExposedOrderRadio",DisplayName="订单成本/深曝成单成本(%)<BKSumExposedOrderRadio>",Index=86 ,Visible=true,Width=100 }},
                {"BKQCRateLevelCommon",new MColumnSetItem(){ ColumnName="BKQCRateLevelCommon",DisplayName="品推单元质量度层级<BKQCRateLevelCommon>",Index=87 ,Visible=false,Width=100 }},
                {"BKQCRateLevelBrand",new MColumnSetItem(){ ColumnName="BKQCRateLevelBrand",DisplayName="品专单元质量度层级<BKQCRateLevelBrand>",Index=88 ,Visible=false,Width=100 }},
                {"BKQCRateLevel",new MColumnSetItem(){ ColumnName="BKQCRateLevel",DisplayName="搜索单元质量度层级<BKQCRateLevel>",Index=89 ,Visible=false,Width=100 }},
                {"BKGroupPriceRate",new MColumnSetItem(){ ColumnName="BKGroupPriceRate",DisplayName="计划统一溢价系数(%)<BKGroupPriceRate>",Index=90 ,Visible=false,Width=100 }},
                {"BKBidBlance",new MColumnSetItem(){ ColumnName="BKBidBlance",DisplayName="出价余额<BKBidBlance>",Index=91 ,Visible=true,Width=180 }},
                {"BKBidBlanceRate",new MColumnSetItem(){ ColumnName="BKBidBlanceRate",DisplayName="出价余额/当月预算(%)<BKBidBlanceRate>",Index=92 ,Visible=true,Width=180 }}
            };
            return dictionary;
        }

        /// <summary>
        /// Saves temporary user data under [Setting] UserTemp in the base-directory
        /// Setting\bid.ini, as MyJson text encrypted by MyEncryptor.Local. Any exception is logged
        /// and dropped, so callers get no signal that the write failed.
        /// </summary>
        internal static void SetUserTemp(MUserTemp userTemp)
        {
            try
            {
                string jsonSetting = MyJson.SerializeObject(userTemp);
                jsonSetting = MyEncryptor.Local.MyEncryption(jsonSetting);
                // Uses the base directory's Setting folder rather than the per-user path, and the
                // key has no user-index suffix.
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Setting");
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                path = System.IO.Path.Combine(path, "bid.ini");
                IniFileHelper helper = new IniFileHelper(path);
                helper.WriteString("Setting", "UserTemp", jsonSetting);
            }
            catch
            {
                SogouLog.Print.Error("保存用户临时信息出错");
            }
        }

        /// <summary>
        /// Reads back what SetUserTemp wrote, decrypting and then deserializing it. A missing
        /// folder, an absent or empty key, a decryption that yields an empty string, or any
        /// exception each produce a fresh MUserTemp, so callers get defaults instead of an error in
        /// those cases.
        /// </summary>
        internal static MUserTemp GetUserTemp()
        {
            try
            {
                MUserTemp userTemp = new MUserTemp();
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Setting");
                // Only the folder is checked here, not the bid.ini file inside it.
                if (!System.IO.Directory.Exists(path))
                    return userTemp;
                path = System.IO.Path.Combine(path, "bid.ini");
                IniFileHelper helper = new IniFileHelper(path);
                string jsonSetting = helper.ReadString("Setting", "UserTemp", string.Empty);
                if (string.IsNullOrEmpty(jsonSetting))
                    return userTemp;
                jsonSetting = MyEncryptor.Local.MyDecryption(jsonSetting);
                // This second check covers a stored value that is non-empty but decrypts to an
                // empty string.
                if (string.IsNullOrEmpty(jsonSetting))
                    return userTemp;
                userTemp = MyJson.Deserialize<MUserTemp>(jsonSetting);
                return userTemp;
            }
            catch
            {
                SogouLog.Print.Error("读取用户临时信息出错");
                return new MUserTemp();
            }
        }

        /// <summary>
        /// The current user's column layout, loaded from the per-user bid.ini on first access and
        /// then kept for the life of the process. Callers change entries in the returned dictionary
        /// and persist them with SetUserSelfColumnSet. The cache is not reloaded if
        /// DBKey.UserNameIndex changes later. When nothing has been saved it holds an empty
        /// dictionary rather than the defaults; CheckUpgrade's 300 step fills it from
        /// ColumnDefaultDictionary.
        /// </summary>
        public static Dictionary<string, MColumnSetItem> ColumnUserSelfDictionary
        {
            get
            {
                if (columnUserSelfDictionary == null)
                    columnUserSelfDictionary = GetUserSelfColumnSet();
                return columnUserSelfDictionary;
            }
        }

        /// <summary>
        /// Persists the cached layout under [Setting] ColumnSetting_&lt;UserNameIndex&gt; in the
        /// per-user bid.ini. It reads the property rather than the field, so an untouched cache is
        /// loaded first and saving before any edit rewrites what was read. Errors are logged only.
        /// </summary>
        public static void SetUserSelfColumnSet()
        {
            try
            {
                string jsonSetting = MyJson.SerializeObject(ColumnUserSelfDictionary);
                jsonSetting = MyEncryptor.Local.MyEncryption(jsonSetting);
                string path = ManagerFile.CurrentUserDataPath;
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);

                path = System.IO.Path.Combine(path, "bid.ini");

                IniFileHelper helper = new IniFileHelper(path);
                helper.WriteString("Setting", "ColumnSetting_" + DBKey.UserNameIndex.ToString(), jsonSetting);
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("设置查询结果未知列类别出现异常-", ex);
            }
        }

        /// <summary>
        /// Loads the layout that SetUserSelfColumnSet saved. It returns an empty dictionary when
        /// the file, the key or the decrypted text is missing, when deserialization gives null, or
        /// when anything throws. Because of this the property cache is always a usable dictionary,
        /// never null.
        /// </summary>
        private static Dictionary<string, MColumnSetItem> GetUserSelfColumnSet()
        {
            Dictionary<string, MColumnSetItem> result = new Dictionary<string, MColumnSetItem>();
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                 path = System.IO.Path.Combine(path, "bid.ini");
                if (!System.IO.File.Exists(path))
                    return result;
                IniFileHelper helper = new IniFileHelper(path);
                string jsonSetting = helper.ReadString("Setting", "ColumnSetting_" + DBKey.UserNameIndex.ToString(), string.Empty);
                if (string.IsNullOrEmpty(jsonSetting))
                    return result;
                jsonSetting = MyEncryptor.Local.MyDecryption(jsonSetting);
                if (string.IsNullOrEmpty(jsonSetting))
                    return result;
                var temp = MyJson.Deserialize<Dictionary<string, MColumnSetItem>>(jsonSetting);
                if (temp == null)
                {
                    return result;
                }
                return temp;
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("获取读取配置异常-", ex);
                return result;
            }
        }

        /// <summary>
        /// Applies one layout migration to the cached dictionary and saves it; CheckUpgrade decides
        /// which versions run. A version that matches no case does nothing and saves nothing.
        /// </summary>
        static void UpgradeColumnSet(int version)
        {
            switch (version)
            {
                // Step 300: a user with no saved layout starts from every default item taken
                // through Copy(). Then each column listed for 300 is switched to visible,
                // overriding any the user had hidden.
                case 300:
                    if (ColumnUserSelfDictionary == null || ColumnUserSelfDictionary.Count <= 0)
                    {
                        // Assigning the field replaces the cache, so the property reads later in
                        // this case see the new dictionary.
                        columnUserSelfDictionary = new Dictionary<string, MColumnSetItem>();
                        foreach (var item in ColumnDefaultDictionary)
                            columnUserSelfDictionary[item.Key] = item.Value.Copy();
                    }

                    // This loop runs for every user, including one whose layout was just filled
                    // from the defaults.
                    foreach (var item in ColumnUserSelfDictionary)
                    {
                        if (upgradeVisibleColumns[300].Contains(item.Key))
                            item.Value.Visible = true;
                    }
                    SetUserSelfColumnSet();
                    break;
                // Step 400: default columns the user lacks are added through Copy(). For columns
                // the user already has, only Index is reset to the default position, so the user's
                // visibility and width choices survive.
                case 400:
                    foreach (var item in ColumnDefaultDictionary)
                    {
                        if (!ColumnUserSelfDictionary.ContainsKey(item.Key))
                            ColumnUserSelfDictionary[item.Key] = item.Value.Copy();
                        else
                            ColumnUserSelfDictionary[item.Key].Index = item.Value.Index;
                    }
                    SetUserSelfColumnSet();
                    break;
                // Step 500 rebuilds the dictionary by walking the current one in its enumeration
                // order.
                case 500:
                    Dictionary<string, MColumnSetItem> temp = new Dictionary<string, MColumnSetItem>();
                    foreach (var item in ColumnUserSelfDictionary)
                    {
                        if (item.Key == "AdGroupName" && !ColumnUserSelfDictionary.ContainsKey("BKOrderCarouselCost"))
                            temp.Add("BKOrderCarouselCost", item.Value);
                        else
                            temp.Add(item.Key, item.Value);
                    }
                    // Indexes are renumbered 1, 2, 3 and so on in the rebuilt order, which removes
                    // any gaps or repeats from earlier edits. For example, a layout of 92 entries
                    // ends at 92 whatever its old values were.
                    int index = 1;
                    foreach (var item in temp)
                    {
                        item.Value.Index = index++;
                    }
                    // The new dictionary replaces the cache before saving, because
                    // SetUserSelfColumnSet serializes whatever the property returns.
                    columnUserSelfDictionary = temp;
                    SetUserSelfColumnSet();
                    break;
            }
        }

        /// <summary>
        /// Records the last applied migration under [Setting]
        /// ColumnSettingUpgradeVersion_&lt;UserNameIndex&gt; in the per-user bid.ini. A failure is
        /// only logged, and then the same steps run again on the next CheckUpgrade.
        /// </summary>
        static void SetColumnUpgradeVersion(int upgradeVersion)
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                path = System.IO.Path.Combine(path, "bid.ini");
                IniFileHelper helper = new IniFileHelper(path);
                helper.WriteString("Setting", "ColumnSettingUpgradeVersion_" + DBKey.UserNameIndex.ToString(), upgradeVersion.ToString());
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("获取ColumnSetting出错-", ex);
            }
        }

        /// <summary>
        /// Returns the stored migration version, converted with MyConvert.ToInt. It returns 0 when
        /// the file or key is missing or reading throws, which makes CheckUpgrade run every step.
        /// </summary>
        static  int  GetColumnUpgradeVersion()
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                path = System.IO.Path.Combine(path, "bid.ini");
                if (!System.IO.File.Exists(path))
                    return 0;
                IniFileHelper helper = new IniFileHelper(path);
                string lv = helper.ReadString("Setting", "ColumnSettingUpgradeVersion_" + DBKey.UserNameIndex.ToString(), string.Empty);
                if (string.IsNullOrEmpty(lv))
                    return 0;

                return MyConvert.ToInt(lv);
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("获取ColumnSetting出错-", ex);
                return 0;
            }
        }
     
        

        /// <summary>
        /// Brings the saved column layout up to the newest version by applying, in list order,
        /// every entry of upgradeVersions above the stored version; each step saves the layout
        /// itself. For example, a stored 300 runs 400 then 500 and saves 500, a stored 0 runs all
        /// three, and a stored 500 runs nothing and writes nothing.
        /// </summary>
        public static void CheckUpgrade()
        {
            int lv = GetColumnUpgradeVersion();
            int currentLv = lv;
            if (upgradeVersions != null)
            {
                foreach (var item in upgradeVersions)
            {
                // Comparing against the stored value rather than currentLv lets every newer step
                // run in a single pass.
                if (lv < item)
                {
                    UpgradeColumnSet(item);
                    currentLv = item;
                }
            }
            }
            // The version is written only after the loop finishes, and only when at least one step
            // ran.
            if (currentLv != lv)
                SetColumnUpgradeVersion(currentLv);
        }

        #region===== 左侧帐户树是否添加带查询  ===========
        /// <summary>
        /// Stores the flag as lowercase "true" or "false" under [Setting]
        /// AccountQuery_&lt;UserNameIndex&gt; in the per-user bid.ini, creating the folder if
        /// needed. Errors are logged only.
        /// </summary>
        public static void SetDownLoadConfig(bool  value)
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                path = System.IO.Path.Combine(path, "bid.ini");

                IniFileHelper helper = new IniFileHelper(path);
                helper.WriteString("Setting", "AccountQuery_" + DBKey.UserNameIndex.ToString(), value.ToString().ToLower());
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("左侧帐户树是否添加带查询设置出错-", ex);
            }
        }
        /// <summary>
        /// Reads the AccountQuery flag. It returns false only when the stored text equals "false",
        /// ignoring case. A missing folder, a missing key (read with the default "True"), an empty
        /// value, any other text, or an exception all give true.
        /// </summary>
        public static 
            bool GetDownLoadConfig()
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath; ;
                if (!System.IO.Directory.Exists(path))
                    return  true ;
                path = System.IO.Path.Combine(path, "bid.ini");

                IniFileHelper helper = new IniFileHelper(path);
                var  value= helper.ReadString("Setting", "AccountQuery_" + DBKey.UserNameIndex.ToString(),"True");
                if (string.IsNullOrEmpty(value))
                    return true;
                if (value.ToString().ToLower() == "false" )
                    return false;

                return   true ;

            }
            catch
            {
                SogouLog.Print.Error("获取读取配置异常-");
                return true;
            }
        }

        #endregion
        #region===== 是否启动读取登录信息的功能===========
        /// <summary>
        /// Stores the flag under [Setting] ReadRemeberCookiesSetting_ in the per-user bid.ini.
        /// Unlike the other per-user keys, this one has no user-index suffix. It first empties
        /// queryExcludedFields, even if the write then fails, so the next GetRCookiesConfig call
        /// rereads Query_Fields.
        /// </summary>
        public static void SetCookiesIsOpen(bool value)
        {
            try
            {
                queryExcludedFields = new List<string>();
                string path = ManagerFile.CurrentUserDataPath;
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                path = System.IO.Path.Combine(path, "bid.ini");

                IniFileHelper helper = new IniFileHelper(path);
                helper.WriteString("Setting", "ReadRemeberCookiesSetting_", value.ToString().ToLower());
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("读取登录信息参数设置出错-", ex);
            }
        }

        /// <summary>
        /// Reads the cookie flag. A missing key reads as "false" and gives false, and so does an
        /// exception. A missing folder, an empty value, or any text other than "false" (ignoring
        /// case) gives true.
        /// </summary>
        public static bool GetCookiesIsOpen()
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath; ;
                if (!System.IO.Directory.Exists(path))
                    return true;
                path = System.IO.Path.Combine(path, "bid.ini");

                IniFileHelper helper = new IniFileHelper(path);
                var value = helper.ReadString("Setting", "ReadRemeberCookiesSetting_", "false");
                if (string.IsNullOrEmpty(value))
                    return true;
                if (value.ToString().ToLower() == "false")
                    return false;

                return true;
            }
            catch  
            {
                SogouLog.Print.Error("读取登录信息参数设置出错-");
                return false;
            }
        }
        #endregion

        #region=====数据获取 排除列方案（白名单）==================
        /// <summary>
        /// 不需要获取的列配置
        /// </summary>
        /// <returns></returns>
        public static List<string> GetRCookiesConfig()
        {
            // Comma-separated default list. It is written to the file when Query_Fields is empty
            // and is split directly when reading fails.
            string defaultFields = "SogouId,计划创意ID,单元创意ID,单元,creativeid,助记词,唯一来源ID,销售板块,销售部门,销售人员ID,销售人员,推广纬度-本地推广,AppGroup";

            try
            {
                // A non-empty cache skips the file, so later changes to Query_Fields in bid.ini
                // are not seen until SetCookiesIsOpen empties the cache.
                if (queryExcludedFields.Count > 0)
                    return queryExcludedFields;
                string path = ManagerFile.CurrentUserDataPath;
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                path = System.IO.Path.Combine(path, "bid.ini");

                IniFileHelper helper = new IniFileHelper(path);
                // The stored list is lowercased before splitting, so callers must compare against
                // lowercase names.
                var value = helper.ReadString("Setting", "Query_Fields", "").ToLower();
                if (string.IsNullOrEmpty(value))
                {
                    // An empty setting is seeded with the defaults and flushed with UpdateFile,
                    // and the lowercase defaults are used for this call.
                    helper.WriteString("Setting", "Query_Fields", defaultFields);
                    helper.UpdateFile();
                    value = defaultFields.ToLower();
                } 

                // Split keeps empty pieces, so "a,,b" yields an empty entry between a and b.
                queryExcludedFields = value.Split(',').ToList();

                return queryExcludedFields;
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("读取登录信息参数设置出错-", ex);
                // The cache is filled even when reading fails, so later calls return these
                // defaults without trying the file again.
                queryExcludedFields = defaultFields.Split(',').ToList();
                return queryExcludedFields;
            }
        }
        #endregion
        #region====== 再次登录系统=========
        /// <summary>
        /// Loads the application-wide setting from [Setting] Setting in the base-directory
        /// Setting\bid.ini. It returns a new AppBidSettingItem when the file, the key or the
        /// decrypted text is missing, when deserialization gives null, or on error. Calling it has
        /// a side effect: on every exit path, including early returns, the finally block pushes the
        /// proxy flag into HttpRequestConfig and the security protocol into HttpRequestBase.
        /// </summary>
        public static AppBidSettingItem GetAppSetting()
        {
            // Created before the try so the finally block always has an object to read, even when
            // deserialization throws.
            AppBidSettingItem appSetting = new AppBidSettingItem();
            try
            {
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Setting");
                path = System.IO.Path.Combine(path, "bid.ini");
                if (!System.IO.File.Exists(path))
                    return appSetting;
                IniFileHelper helper = new IniFileHelper(path);
                string jsonSetting = helper.ReadString("Setting", "Setting", string.Empty);
                if (string.IsNullOrEmpty(jsonSetting))
                    return appSetting;
                jsonSetting = MyEncryptor.Local.MyDecryption(jsonSetting);
                if (string.IsNullOrEmpty(jsonSetting))
                    return appSetting;

                appSetting = MyJson.Deserialize<AppBidSettingItem>(jsonSetting);
                if (appSetting == null)
                {
                    appSetting = new AppBidSettingItem();
                    return appSetting;
                }
                return appSetting;
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("获取读取配置异常-", ex);
                return appSetting;
            }
            finally
            {
                // IsProxyOpen is assigned only when it differs. SecurityProtocolType is stored as
                // a number and cast to ESecurityProtocolType.
                if (HttpRequestConfig.IsProxyOpen != appSetting.IsProxyOpen)
                    HttpRequestConfig.IsProxyOpen = appSetting.IsProxyOpen;
                HttpRequestBase.SetSecurityProtocol((ESecurityProtocolType)appSetting.SecurityProtocolType, false);
            }
        }

        /// <summary>
        /// Saves the setting as encrypted MyJson text and flushes it with UpdateFile.
        /// </summary>
        public static void SetAppSetting(AppBidSettingItem settingItem)
        {
            // A null argument returns before the try, so neither the file nor the HTTP settings
            // change.
            if (settingItem == null)
                return;
            try
            {
                string jsonSetting = MyJson.SerializeObject(settingItem);
                jsonSetting = MyEncryptor.Local.MyEncryption(jsonSetting);
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Setting");
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);

                path = System.IO.Path.Combine(path, "bid.ini");

                IniFileHelper helper = new IniFileHelper(path);
                helper.WriteString("Setting", "Setting", jsonSetting);
                helper.UpdateFile();
            }
            catch (Exception ex)
            {
                SogouLog.Print.Error("设置查询结果未知列类别出现异常-", ex);
            }
            finally
            {
                // The proxy and security-protocol values are applied even when writing the file
                // failed.
                if (HttpRequestConfig.IsProxyOpen != settingItem.IsProxyOpen)
                    HttpRequestConfig.IsProxyOpen = settingItem.IsProxyOpen;
                HttpRequestBase.SetSecurityProtocol((ESecurityProtocolType)settingItem.SecurityProtocolType, false);
            }
        }

        #endregion

        /// <summary>
        /// Factory layout, built once when the type initializes. The 300 and 400 steps of
        /// UpgradeColumnSet take its items through Copy() before putting them into the user layout.
        /// </summary>
        public static Dictionary<string, MColumnSetItem> ColumnDefaultDictionary = CreateColumnDefaultDictionary();

        /// <summary>
        /// Number of frozen grid columns for the current user. The first get reads [Setting]
        /// DataColumnSetting_&lt;UserNameIndex&gt; with a default of 5, and later gets use the
        /// cached value. Any value at or below 0, including the 0 set after a failed read, is
        /// returned as 0.
        /// </summary>
        public static int FrozenColumnCount
        {
            get
            {
                if (frozenColumnCount == -1)  
                {
                    try
                    { 
                        // Runs only while the backing field still holds its not-loaded marker of
                        // -1.
                        var path = ManagerFile.CurrentUserDataPath;
                        if (!System.IO.Directory.Exists(path))
                            System.IO.Directory.CreateDirectory(path);

                        path = System.IO.Path.Combine(path, "bid.ini");
                        var helper = new IniFileHelper(path);
                        frozenColumnCount = helper.ReadInteger("Setting", "DataColumnSetting_" + Pro.Bidding.SQLite.DBKey.UserNameIndex, 5);
                    }
                    catch (Exception ex)
                    {
                        frozenColumnCount = 0;
                        SogouLog.Print.Error("获取数据结果列冻结列数异常-", ex);
                    }
                }
                if (frozenColumnCount <= 0)
                    frozenColumnCount = 0;
                return frozenColumnCount;
            }
            // Writes only when the value differs from the cached one; a never-read cache of -1
            // differs from any non-negative value. The value is then cached if it is non-negative.
            // For example, with 4 cached, setting -3 writes "-3" but leaves 4 cached, and setting
            // 4 again writes nothing.
            set
            {
                try
                {
                    if(frozenColumnCount != value)
                    {
                        var path = ManagerFile.CurrentUserDataPath;
                        if (!System.IO.Directory.Exists(path))
                            System.IO.Directory.CreateDirectory(path);

                        path = System.IO.Path.Combine(path, "bid.ini");
                        var helper = new IniFileHelper(path);
                        helper.WriteString("Setting", "DataColumnSetting_" + Pro.Bidding.SQLite.DBKey.UserNameIndex, value.ToString());
                    } 
                    if (value >= 0)
                        frozenColumnCount = value;
                }
                catch (Exception ex)
                {
                    // On failure the cache becomes 0, and since 0 is not the -1 marker, the getter
                    // keeps returning 0 without rereading the file.
                    frozenColumnCount = 0;
                    Pro.Bidding.BiddingLog.Common.Print.Error("设置数据结果列冻结列数异常-", ex);
                }
            }
        }

        /// <summary>
        /// Upper bound on stored search-history entries per key, used by AppendHistorySearch; the
        /// setter accepts any value. Zero empties a non-empty list on the next append. A negative
        /// value makes GetRange throw there, and that method catches the exception and returns an
        /// empty list without saving.
        /// </summary>
        public static int MaxHistory
        {
            get { return maxHistory; }
            set { maxHistory = value; }
        }
          
        /// <summary>
        /// 出价账户历史查询记录
        /// </summary>
        public static void SetHistorySearch(string aUnique, List<string> historysearch)
        {
            try
            {
                // The list lives in the base-directory bid.ini under section HistorySearch,
                // separated by aUnique and not by user index.
                string jsonSetting = MyJson.SerializeObject(historysearch);
                jsonSetting = MyEncryptor.Local.MyEncryption(jsonSetting);
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Setting");
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                path = System.IO.Path.Combine(path, "bid.ini");
                IniFileHelper helper = new IniFileHelper(path);
                helper.WriteString("HistorySearch", aUnique, jsonSetting);
            }
            catch
            {
                SogouCommonLog.Print.Error("设置历史搜索记录结果报错");
            }
        }

        /// <summary>
        /// Returns the stored list for aUnique. It returns a new empty list when the folder, the
        /// key or the decrypted text is missing, or when reading fails.
        /// </summary>
        public static List<string> GetHistorySearch(string aUnique)
        {
            try
            {
                List<string> historysearch = new List<string>();
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Setting");
                if (!System.IO.Directory.Exists(path))
                { 
                    return historysearch;
                }
                path = System.IO.Path.Combine(path, "bid.ini");
                IniFileHelper helper = new IniFileHelper(path);
                string jsonSetting = helper.ReadString("HistorySearch", aUnique, string.Empty);
                if (string.IsNullOrEmpty(jsonSetting))
                    return historysearch;
                jsonSetting = MyEncryptor.Local.MyDecryption(jsonSetting);
                if (string.IsNullOrEmpty(jsonSetting))
                    return historysearch;
                historysearch = MyJson.Deserialize<List<string>>(jsonSetting);
                return historysearch;
            }
            catch
            {
                SogouCommonLog.Print.Error("读取历史搜索失败");
                return new List<string>();
            }
        }

        /// <summary>
        /// Puts the given entries in front of the stored ones, removes repeats keeping the first
        /// occurrence, trims the result to maxHistory and saves it. For example, stored [a, b, c]
        /// plus [b] becomes [b, a, b, c] and then [b, a, c], so a repeated search moves to the
        /// front. AddRange extends the caller's list in place before the new list is built.
        /// </summary>
        public static List<string> AppendHistorySearch(string aUnique, List<string> historysearch)
        {
            try
            {
                List<string> historysearchtemp = GetHistorySearch(aUnique);
                if (historysearchtemp == null)
                    historysearchtemp = new List<string>();

                historysearch.AddRange(historysearchtemp);
                // Distinct uses ordinary string equality, so entries that differ only in case are
                // both kept.
                historysearch = historysearch.Distinct().ToList();
                if (historysearch.Count > maxHistory)
                    historysearch = historysearch.GetRange(0, maxHistory);
                SetHistorySearch(aUnique, historysearch);
                return historysearch;
            }
            catch
            {
                SogouCommonLog.Print.Error("设置历史搜索记录结果报错");
                return new List<string>();
            }
        }
        /// <summary>
        /// Single-entry form of the list overload.
        /// </summary>
        public static List<string> AppendHistorySearch(string aUnique, string historysearch)
        {
            return AppendHistorySearch(aUnique, new List<string> { historysearch });
        }

        /// <summary>
        /// Removes every stored entry equal to one in the given list and saves the rest. An empty
        /// or missing stored list returns an empty list without writing anything.
        /// </summary>
        public static List<string> DelHistorySearch(string aUnique, List<string> historysearch)
        {
            try
            {
                List<string> historysearchtemp = GetHistorySearch(aUnique);
                if (historysearchtemp == null || historysearchtemp.Count <= 0)
                    return new List<string>();
                // Except also drops duplicates from what remains, so [a, b, a, c] minus [c] saves
                // [a, b].
                historysearchtemp = historysearchtemp.Except(historysearch).ToList();
                SetHistorySearch(aUnique, historysearchtemp);
                return historysearchtemp;
            }
            catch
            {
                SogouCommonLog.Print.Error("设置历史搜索记录结果报错");
                return new List<string>();
            }
        }
        /// <summary>
        /// Single-entry form of the list overload.
        /// </summary>
        public static List<string> DelHistorySearch(string aUnique, string historysearch)
        {
            return DelHistorySearch(aUnique, new List<string> { historysearch });
        }

        /// <summary>
        /// Clears the history for aUnique by saving an empty list. SetHistorySearch handles its own
        /// errors, so this always returns an empty list.
        /// </summary>
        public static List<string> DelHistorySearch(string aUnique)
        {
            SetHistorySearch(aUnique, new List<string>());
            return new List<string>();
        }

        /// <summary>
        /// -1 marks the count as not yet loaded by FrozenColumnCount.
        /// </summary>
        private static int frozenColumnCount = -1;
        /// <summary>
        /// Default cap for search history, read and changed through MaxHistory.
        /// </summary>
        private static int maxHistory = 10;
    }

}
