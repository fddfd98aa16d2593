/*
 * Stores application and per-user settings in two INI files named app.ini. One sits under Config
 * in the application base directory and the other under ManagerFile.CurrentUserDataPath, and many
 * keys in it are suffixed with DBKey.UserNameIndex. Structured values are serialized with MyJson
 * and encrypted with MyEncryptor.Local on the way in, then decrypted and deserialized on the way
 * out. The pass-through site list, user column layout and frozen column count are cached in static
 * fields after their first read. CheckUpgrade migrates a saved column layout through numbered
 * steps, and the app setting methods push proxy and security protocol choices into the HTTP layer.
 */
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;
using Pro.Common.FileHelper;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Pro.BidQH360.Common;
using Pro.Bidding;

namespace Pro.Bidding.Common
{
    /// <summary>
    /// All members are static. The readers here return a default value when a folder, file or key
    /// is missing, when decryption gives an empty string, or when an exception occurs, and they log
    /// the error instead of throwing.
    /// </summary>
    public class AppSystemCofig
    {
        /// <summary>
        /// Caches the lower-cased pass-through site entries read from the RUrls key. An empty list
        /// means they are not loaded yet, and SetCookiesIsOpen resets it to empty so the next
        /// GetRCookiesConfig call reads the file again.
        /// </summary>
        private static List<string> m_rcookies = new List<string>();
        /// <summary>
        /// Stays null until ColumnUserSelfDictionary is first read. UpdateUserColumn replaces it
        /// outright in steps 300 and 500, so code holding an older reference does not see the
        /// migrated layout.
        /// </summary>
        private static Dictionary<string, MColumnSetItem> m_columnUserSelfDictionary = null;
        /// <summary>
        /// Maps an upgrade step number to a list of column keys. UpdateUserColumn reads the 300
        /// list to force those columns visible for users whose stored version is below 300.
        /// </summary>
        private static Dictionary<int, List<string>> m_columnUpgrade = new Dictionary<int, List<string>>()
        {
            {300, new List<string>() {"M_AgencyName","M_AgencyCode","M_NoticeMoney","M_WinBiddingMoney","M_ManagerName","M_PublishDate","M_EndDate","M_BidOpenTime","M_BidCheckTime","M_EvalTime","M_MainUnitCode","M_MainUnitName" }},
            {400,new List<string>(){ "G_AreaCode", "G_CityCode", "G_ProvinceText", "M_Category", "M_Industry", "M_State", "M_FirstIndex" }}
        };
        /// <summary>
        /// 操作信息 升级版本
        /// </summary>
        private static List<int> m_upgradeVersion = new List<int>() { 300, 400, 500 };
        /// <summary>
        /// 默认列
        /// </summary>
        public static Dictionary<string, MColumnSetItem> ColumnDefaultDictionary = new Dictionary<string, MColumnSetItem>()
        {
            {"M_SourceTibetanID",   new MColumnSetItem{ ColumnName="M_SourceTibetanID",     DisplayName="西藏编码",     Index=1,  Width=87,     Visible=true}},
            {"M_SourceID",          new MColumnSetItem{ ColumnName="M_SourceID",            DisplayName="采集编码",     Index=2,  Width=87,     Visible=true}},
            {"M_Name",              new MColumnSetItem{ ColumnName="M_Name",                DisplayName="项目名称",     Index=3,  Width=180,    Visible=true}},
            {"M_UnitName",          new MColumnSetItem{ ColumnName="M_UnitName",            DisplayName="招标单位",     Index=4,  Width=130,    Visible=true}},
            {"M_UnitCode",          new MColumnSetItem{ ColumnName="M_UnitCode",            DisplayName="招标机构编码", Index=5,  Width=130,    Visible=false}},
            {"M_AgencyName",        new MColumnSetItem{ ColumnName="M_AgencyName",          DisplayName="代理机构",     Index=6,  Width=100,    Visible=true}},
            {"M_AgencyCode",        new MColumnSetItem{ ColumnName="M_AgencyCode",          DisplayName="代理机构编码", Index=7,  Width=100,    Visible=true}},
            {"M_NoticeMoney",       new MColumnSetItem{ ColumnName="M_NoticeMoney",         DisplayName="预算金额",     Index=8,  Width=100,    Visible=true}},
            {"M_WinBiddingMoney",   new MColumnSetItem{ ColumnName="M_WinBiddingMoney",     DisplayName="中标金额",     Index=9,  Width=100,    Visible=true}},
            {"M_ManagerName",       new MColumnSetItem{ ColumnName="M_ManagerName",         DisplayName="责任人名称",   Index=10, Width=100,    Visible=true}},
            {"M_PublishDate",       new MColumnSetItem{ ColumnName="M_PublishDate",         DisplayName="发布日期",     Index=11, Width=100,    Visible=true}},
            {"M_EndDate",           new MColumnSetItem{ ColumnName="M_EndDate",             DisplayName="结束日期",     Index=12, Width=100,    Visible=true}},
            {"M_BidOpenTime",       new MColumnSetItem{ ColumnName="M_BidOpenTime",         DisplayName="开标时间",     Index=13, Width=100,    Visible=true}},
            {"M_BidCheckTime",      new MColumnSetItem{ ColumnName="M_BidCheckTime",        DisplayName="项目时间",     Index=14, Width=100,    Visible=true}},
            {"M_EvalTime",          new MColumnSetItem{ ColumnName="M_EvalTime",            DisplayName="评审时间",     Index=15, Width=100,    Visible=true}},
            {"M_MainUnitCode",      new MColumnSetItem{ ColumnName="M_MainUnitCode",        DisplayName="主管部门编码", Index=16, Width=100,    Visible=true}},
            {"M_MainUnitName",      new MColumnSetItem{ ColumnName="M_MainUnitName",        DisplayName="主管部门",     Index=17, Width=100,    Visible=true}},
            {"M_MinorUnitName",     new MColumnSetItem{ ColumnName="M_MinorUnitName",       DisplayName="隶属关系",     Index=18, Width=100,    Visible=false}},
            {"G_AreaName",          new MColumnSetItem{ ColumnName="G_AreaName",            DisplayName="地域",         Index=19, Width=100,    Visible=false}},
            {"G_ProvinceName",      new MColumnSetItem{ ColumnName="G_ProvinceName",        DisplayName="原省份",       Index=20, Width=100,    Visible=false}},
            {"G_CityName",          new MColumnSetItem{ ColumnName="G_CityName",            DisplayName="原市名",       Index=21, Width=100,    Visible=false}},
            {"G_District",          new MColumnSetItem{ ColumnName="G_District",            DisplayName="原区县",       Index=22, Width=100,    Visible=false}},
            {"G_AreaCode",          new MColumnSetItem{ ColumnName="G_AreaCode",            DisplayName="地域编码",     Index=23, Width=100,    Visible=true}},
            {"G_ProvinceCode",      new MColumnSetItem{ ColumnName="G_ProvinceCode",        DisplayName="原省份编码",   Index=24, Width=100,    Visible=false}},
            {"G_CityCode",          new MColumnSetItem{ ColumnName="G_CityCode",            DisplayName="原市编码",     Index=25, Width=100,    Visible=true}},
            {"G_DistrictCode",      new MColumnSetItem{ ColumnName="G_DistrictCode",        DisplayName="原区县编码",   Index=26, Width=100,    Visible=false}},
            {"G_ProvinceText",      new MColumnSetItem{ ColumnName="G_ProvinceText",        DisplayName="省份",         Index=27, Width=100,    Visible=true}},
            {"G_CityText",          new MColumnSetItem{ ColumnName="G_CityText",            DisplayName="市名",         Index=28, Width=100,    Visible=false}},
            {"M_Category",          new MColumnSetItem{ ColumnName="M_Category",            DisplayName="类别",         Index=29, Width=100,    Visible=true}},
            {"M_Subtype",           new MColumnSetItem{ ColumnName="M_Subtype",             DisplayName="子类型",       Index=30, Width=100,    Visible=false}},
            {"M_MoneySource",       new MColumnSetItem{ ColumnName="M_MoneySource",         DisplayName="资金类型",     Index=31, Width=100,    Visible=false}},
            {"M_Mode",              new MColumnSetItem{ ColumnName="M_Mode",                DisplayName="时间类型",     Index=32, Width=100,    Visible=false}},
            {"M_Industry",          new MColumnSetItem{ ColumnName="M_Industry",            DisplayName="行业",         Index=33, Width=100,    Visible=true}},
            {"M_Agent",             new MColumnSetItem{ ColumnName="M_Agent",               DisplayName="代理机构",     Index=34, Width=100,    Visible=false}},
            {"M_State",             new MColumnSetItem{ ColumnName="M_State",               DisplayName="状态",         Index=35, Width=100,    Visible=true}},
            {"M_URL",               new MColumnSetItem{ ColumnName="M_URL",                 DisplayName="采集网址",     Index=36, Width=100,    Visible=false}},
            {"M_FirstIndex",        new MColumnSetItem{ ColumnName="M_FirstIndex",          DisplayName="首页展示标志", Index=37, Width=100,    Visible=true}},
            {"M_ImportantNewsIndex",new MColumnSetItem{ ColumnName="M_ImportantNewsIndex",  DisplayName="要闻展示标志", Index=38, Width=100,    Visible=false}},
            {"M_SiteFillIndex",     new MColumnSetItem{ ColumnName="M_SiteFillIndex",       DisplayName="网站填报标志", Index=39, Width=100,    Visible=false}},
            {"M_Supplier",          new MColumnSetItem{ ColumnName="M_Supplier",            DisplayName="供应商名称",   Index=40, Width=100,    Visible=false}},
            {"M_UnitCityName",      new MColumnSetItem{ ColumnName="M_UnitCityName",        DisplayName="地域",         Index=41, Width=100,    Visible=false}},
            {"M_TenderBriefCase",   new MColumnSetItem{ ColumnName="M_TenderBriefCase",     DisplayName="开标室",       Index=42, Width=100,    Visible=false}},
            {"M_TenderCompany",     new MColumnSetItem{ ColumnName="M_TenderCompany",       DisplayName="开标地点",     Index=43, Width=100,    Visible=false}},
            {"M_BidCheckCompany",   new MColumnSetItem{ ColumnName="M_BidCheckCompany",     DisplayName="评审机构",     Index=44, Width=100,    Visible=false}},
            {"M_ChargePerson",      new MColumnSetItem{ ColumnName="M_ChargePerson",        DisplayName="投标联系人",   Index=45, Width=100,    Visible=false}},
            {"M_Telephone",         new MColumnSetItem{ ColumnName="M_Telephone",           DisplayName="联系电话",     Index=46, Width=100,    Visible=false}},
            {"M_Company",           new MColumnSetItem{ ColumnName="M_Company",             DisplayName="采购人",       Index=47, Width=100,    Visible=false}},
            {"M_Mobile",            new MColumnSetItem{ ColumnName="M_Mobile",              DisplayName="手机号",       Index=48, Width=100,    Visible=false}},
            {"G_CityCodeText",      new MColumnSetItem{ ColumnName="G_CityCodeText",        DisplayName="地域",         Index=49, Width=100,    Visible=false}},
            {"G_ProvinceCodeText",  new MColumnSetItem{ ColumnName="G_ProvinceCodeText",    DisplayName="省份编码",     Index=50, Width=100,    Visible=false}},
            {"M_UnitProvinceCode",  new MColumnSetItem{ ColumnName="M_UnitProvinceCode",    DisplayName="项目所在地",   Index=51, Width=100,    Visible=false}},
            {"M_IndustryText",      new MColumnSetItem{ ColumnName="M_IndustryText",        DisplayName="行业名称",     Index=52, Width=100,    Visible=false}},
            {"M_AgencyProvinceCode",new MColumnSetItem{ ColumnName="M_AgencyProvinceCode",  DisplayName="采购代理地区", Index=53, Width=100,    Visible=false}},
            {"M_InquiryType",       new MColumnSetItem{ ColumnName="M_InquiryType",         DisplayName="招标类别",     Index=54, Width=100,    Visible=false}},
            {"M_TabName",           new MColumnSetItem{ ColumnName="M_TabName",             DisplayName="标记",         Index=55, Width=100,    Visible=false}},
            {"G_Country",           new MColumnSetItem{ ColumnName="G_Country",             DisplayName="地域",         Index=56, Width=100,    Visible=false}},
            {"G_CountryCode",       new MColumnSetItem{ ColumnName="G_CountryCode",         DisplayName="国家编码",     Index=57, Width=100,    Visible=false}},
            {"G_CountryNameOrCode", new MColumnSetItem{ ColumnName="G_CountryNameOrCode",   DisplayName="国家名称",     Index=58, Width=100,    Visible=false}},
            {"M_Currency",          new MColumnSetItem{ ColumnName="M_Currency",            DisplayName="货币",         Index=59, Width=100,    Visible=false}},
            {"M_IntroduceType",     new MColumnSetItem{ ColumnName="M_IntroduceType",       DisplayName="推介",         Index=60, Width=100,    Visible=false}},
            {"M_IntroduceWay",      new MColumnSetItem{ ColumnName="M_IntroduceWay",        DisplayName="推介方式",     Index=61, Width=100,    Visible=false}},
            {"M_IntroduceObject",   new MColumnSetItem{ ColumnName="M_IntroduceObject",     DisplayName="推介对象",     Index=62, Width=100,    Visible=false}},
            {"M_EvaluationMethod",  new MColumnSetItem{ ColumnName="M_EvaluationMethod",    DisplayName="评定方法",     Index=63, Width=86,     Visible=true}},
            {"M_HandPhone",         new MColumnSetItem{ ColumnName="M_HandPhone",           DisplayName="联系人",       Index=64, Width=96,     Visible=true}},
            {"M_PeopleName",        new MColumnSetItem{ ColumnName="M_PeopleName",          DisplayName="项目经理1",    Index=65, Width=112,    Visible=true}},
            {"M_PeoplePhone",       new MColumnSetItem{ ColumnName="M_PeoplePhone",         DisplayName="项目经理1电话",Index=66, Width=120,    Visible=true}},
            {"M_MobilePeopleName",  new MColumnSetItem{ ColumnName="M_MobilePeopleName",    DisplayName="项目经理2",    Index=67, Width=110,    Visible=true}},
            {"M_MobilePeoplePhone", new MColumnSetItem{ ColumnName="M_MobilePeoplePhone",   DisplayName="项目经理2电话",Index=68, Width=80,     Visible=true}},
            {"M_IsSucceedCallBid",  new MColumnSetItem{ ColumnName="M_IsSucceedCallBid",    DisplayName="是否延时标志", Index=69, Width=120,    Visible=true}},
            {"M_Address",           new MColumnSetItem{ ColumnName="M_Address",             DisplayName="报名地点",     Index=70, Width=300,    Visible=true}},
            {"M_DocArriveTime",     new MColumnSetItem{ ColumnName="M_DocArriveDate",       DisplayName="标书获取时间", Index=71, Width=100,    Visible=true}},
            {"M_BidEndTime",        new MColumnSetItem{ ColumnName="M_BidEndTime",          DisplayName="递交日期",     Index=72, Width=107,    Visible=true}},
            {"M_BobCheckLocal",     new MColumnSetItem{ ColumnName="M_BobCheckLocal",       DisplayName="评标室",       Index=73, Width=154,    Visible=true}},
            {"M_BidBond",           new MColumnSetItem{ ColumnName="M_BidBond",             DisplayName="应缴标书保证金",Index=74,Width=100,    Visible=true}},
            {"M_BidBondAccount",    new MColumnSetItem{ ColumnName="M_BidBondAccount",      DisplayName="网银编码",     Index=75,   Width=100,  Visible=true}},
            {"M_UnitAccount",       new MColumnSetItem{ ColumnName="M_UnitAccount",         DisplayName="网银账户",     Index=76, Width=100,    Visible=true}},
            {"M_BidBondPay",        new MColumnSetItem{ ColumnName="M_BidBondPay",          DisplayName="联行行号",     Index=77, Width=110,    Visible=true}},
            {"M_Postcode",          new MColumnSetItem{ ColumnName="M_Postcode",            DisplayName="邮编",         Index=78, Width=100,    Visible=true}},
            {"M_Contents",          new MColumnSetItem{ ColumnName="M_Contents",            DisplayName="内容摘要",     Index=79, Width=100,    Visible=true}},
            {"M_ProjectPublicity",  new MColumnSetItem{ ColumnName="M_ProjectPublicity",    DisplayName="项目公示",     Index=80, Width=125,    Visible=true}},
            {"M_ContractSection",   new MColumnSetItem{ ColumnName="M_ContractSection",     DisplayName="标段Id",     Index=81, Width=100,    Visible=true}},
            {"M_ContractSectionName",new MColumnSetItem{ ColumnName="M_ContractSectionName",DisplayName="标段名称",     Index=82, Width=123,    Visible=true}},
            {"M_RegistStartTime",   new MColumnSetItem{ ColumnName="M_RegistStartTime",     DisplayName="报名开始时间",     Index=83,   Width=100,  Visible=false}},
            {"M_RegistEndTime",     new MColumnSetItem{ ColumnName="M_RegistEndTime",       DisplayName="报名结束时间",     Index=84, Width=100,    Visible=true}},
            {"M_BuyDocBeginTime",   new MColumnSetItem{ ColumnName="M_BuyDocBeginTime",     DisplayName="获取文件开始时间",     Index=85,   Width=100,  Visible=false}},
            {"M_BuyDocEndTime",     new MColumnSetItem{ ColumnName="M_BuyDocEndTime",       DisplayName="获取文件结束时间",     Index=86, Width=100,    Visible=true}},
            {"M_EChargeEndTime",    new MColumnSetItem{ ColumnName="M_EChargeEndTime",       DisplayName="缴纳费用截止时间",     Index=87, Width=100,    Visible=true}},
            {"M_DocDownEndTime",    new MColumnSetItem{ ColumnName="M_DocDownEndTime",       DisplayName="获取文件截止时间",     Index=88, Width=100,    Visible=false}},
            {"M_BidReceiveAddr",    new MColumnSetItem{ ColumnName="M_BidReceiveAddr",       DisplayName="投标文件接收地点",     Index=89, Width=100,    Visible=false}},
            {"M_BidBondEndTime",    new MColumnSetItem{ ColumnName="M_BidBondEndTime",       DisplayName="保证金截止时间",     Index=90, Width=100,    Visible=false}},
            {"M_ClarifyEndTime",    new MColumnSetItem{ ColumnName="M_ClarifyEndTime",       DisplayName="澄清截止时间",     Index=91, Width=100,    Visible=false}},
            {"M_BidOpenAddr",       new MColumnSetItem{ ColumnName="M_BidOpenAddr",         DisplayName="开标地点",     Index=92, Width=180,    Visible=true}},
            {"M_BidPriceType",      new MColumnSetItem{ ColumnName="M_BidPriceType",        DisplayName="投标价形式",     Index=93, Width=180,    Visible=true}}
        };
        /// <summary>
        /// Since every member is static, an instance carries no state and all settings are reached
        /// through the class itself.
        /// </summary>
        public AppSystemCofig()
        {
           
        }

        #region 临时用户设置
        /// <summary>
        /// Serializes the temporary user to JSON, encrypts it and stores it under Config/UserTemp
        /// in the application-wide app.ini, creating the Config folder if needed. GetMUserTemp
        /// reverses these steps in the opposite order.
        /// </summary>
        internal static void SetMUserTemp(MUserTemp c)
        {
            try
            {
                string json = MyJson.SerializeObject(c);
                json = MyEncryptor.Local.MyEncryption(json);
                // This location under the base directory is shared by all users, unlike
                // ManagerFile.CurrentUserDataPath, which the per-user settings in this class use.
                string fullPath1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                if (!Directory.Exists(fullPath1)) Directory.CreateDirectory(fullPath1);
                fullPath1 = Path.Combine(fullPath1, "app.ini");
                IniFileHelper ff = new IniFileHelper(fullPath1);
                ff.WriteString("Config", "UserTemp", json);
            }
            catch
            {
                // The failure is logged without the exception object and swallowed, so the caller
                // gets no signal that nothing was saved.
                BidQH360Log.BidQH360.Print.Error("记录临时用户->设置异常发生");
            }
        }

        /// <summary>
        /// Returns a fresh MUserTemp whenever there is nothing usable to read. That covers no
        /// Config folder, an empty UserTemp key, or decryption yielding an empty string; otherwise
        /// the decrypted JSON is deserialized and returned.
        /// </summary>
        internal static MUserTemp GetMUserTemp()
        {
            try
            {
                MUserTemp c = new MUserTemp();
                string fullPath1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                if (!Directory.Exists(fullPath1)) return c;
                fullPath1 = Path.Combine(fullPath1, "app.ini");
                IniFileHelper ff = new IniFileHelper(fullPath1);
                string infoJson = ff.ReadString("Config", "UserTemp", string.Empty);
                if (string.IsNullOrEmpty(infoJson)) return c;
                // Decryption happens before deserialization, and an empty decryption result is
                // treated the same as an absent key.
                infoJson = MyEncryptor.Local.MyDecryption(infoJson);
                if (string.IsNullOrEmpty(infoJson)) return c;
                c = MyJson.Deserialize<MUserTemp>(infoJson);
                return c;
            }
            catch
            {
                BidQH360Log.BidQH360.Print.Error("记录临时用户->获取异常发生");
                // An exception from reading, decrypting or deserializing yields a new default
                // instance rather than null.
                return new MUserTemp();
            }
        }
        #endregion
        #region 数据下载配置设置
        /// <summary>
        /// 数据下载配置设置
        /// </summary>
        /// <param name="value"></param>
        public static void SetDownLoadConfig(bool value)
        {
            try
            {
                // Uses the per-user folder, which is created if absent so the write has somewhere
                // to go.
                string path = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                string sCookie = Path.Combine(path, "app.ini");
                IniFileHelper ff = new IniFileHelper(sCookie);
                // The key carries the user index, so each index keeps its own flag; index 3, for
                // example, writes IsDownLoad3. bool.ToString gives True or False, and lower-casing
                // stores true or false to match the comparison in GetDownLoadConfig.
                ff.WriteString("Config", $"IsDownLoad{DBKey.UserNameIndex.ToString()}", value.ToString().ToLower());
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("设置透传配置异常发生", ex);
            }
        }
        /// <summary>
        /// 数据下载配置获取
        /// </summary>
        /// <returns></returns>
        public static bool GetDownLoadConfig()
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                // A missing user folder means downloading counts as enabled, and the getter does
                // not create the folder.
                if (!Directory.Exists(path)) return true;
                string sCookie = Path.Combine(path, "app.ini");
                IniFileHelper ff = new IniFileHelper(sCookie);
                // The key is suffixed with the same user index as in SetDownLoadConfig, and an
                // absent key falls back to true.
                string isOpen = ff.ReadString("Config", $"IsDownLoad{DBKey.UserNameIndex.ToString()}", "true");
                if (string.IsNullOrEmpty(isOpen)) return true;
                // Only a stored false, in any letter case, disables downloads. For example, FALSE
                // returns false while no, 0 or an empty value return true.
                if (isOpen.ToString().ToLower() == "false")
                    return false;
                else
                    return true;
            }
            catch
            {
                BidQH360Log.BidQH360.Print.Error("获取透传配置异常发生");
                // Reading errors also leave downloading enabled.
                return true;
            }
        }
        #endregion
        #region cookies透传设置
        /// <summary>
        /// cookies透传设置
        /// </summary>
        /// <param name="value"></param>
        public static void SetCookiesIsOpen(bool value)
        {
            try
            {
                // Clearing the cache here forces GetRCookiesConfig to reload the RUrls list on its
                // next call, even though this method writes a different key.
                m_rcookies = new List<string>();
                string path = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                string sCookie = Path.Combine(path, "app.ini");
                IniFileHelper ff = new IniFileHelper(sCookie);
                // Unlike the download flag, the IsCookiesOpen key is not suffixed with
                // DBKey.UserNameIndex.
                ff.WriteString("Config", "IsCookiesOpen", value.ToString().ToLower());
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("透传配置异常发生", ex);
            }
        }
        /// <summary>
        /// cookies透传获取
        /// </summary>
        /// <returns></returns>
        public static bool GetCookiesIsOpen()
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                // A missing user folder returns true here, without creating the folder.
                if (!Directory.Exists(path)) return true;
                string sCookie = Path.Combine(path, "app.ini");
                IniFileHelper ff = new IniFileHelper(sCookie);
                // An absent key falls back to false, so a user folder that exists but has never
                // stored this key reports pass-through as off.
                string isOpen = ff.ReadString("Config", "IsCookiesOpen", "false");
                if (string.IsNullOrEmpty(isOpen)) return true;
                // Any stored value other than false, in any letter case, returns true, and an
                // exception returns false.
                if (isOpen.ToString().ToLower() == "false")
                    return false;
                else
                    return true;
            }
            catch
            {
                BidQH360Log.BidQH360.Print.Error("透传配置异常发生");
                return false;
            }
        }
        /// <summary>
        /// 获取cookies透传配置
        /// </summary>
        /// <returns></returns>
        public static List<string> GetRCookiesConfig()
        {
            // This built-in comma-separated list both seeds an empty RUrls key and serves as the
            // fallback when reading fails.
            string defaultstr = "mgc58,laigu888,hkzb,fj000,shuanghui,tcgcjy,easbid,nmgzwggz,gzggzyjyw,srcsggzyjy,swgcjy,bidyl,jdzn,emas,btggzyjyzx,nx-bidding,jinanzhongbiao,lnzwjy,wgryzc,fjgcjy,hzw56";
            try
            {
                // The cached result is returned as the same list instance. A caller that modifies
                // it changes what later callers see, until SetCookiesIsOpen clears the cache.
                if (m_rcookies.Count > 0)
                    return m_rcookies;
                string path = ManagerFile.CurrentUserDataPath;
                // The user folder is created here, unlike in the flag getters, because the default
                // list may need to be written.
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                string sCookie = Path.Combine(path, "app.ini");
                IniFileHelper ff = new IniFileHelper(sCookie);
                // Entries are lower-cased on read, so callers always receive lower-case entries,
                // whatever case is stored in the file.
                string rUrl = ff.ReadString("Config", "RUrls", "").ToLower();
                if (string.IsNullOrEmpty(rUrl))
                {
                    // Seeds the file with the default list, and UpdateFile is called after the
                    // write.
                    ff.WriteString("Config", "RUrls", defaultstr);
                    ff.UpdateFile();
                    rUrl = defaultstr;
                }
                // The split is on commas only, with no trimming or removal of empty parts, so "a,
                // b,," yields a, " b", and two empty strings. A non-empty string always gives at
                // least one element, so the cache counts as loaded afterwards.
                m_rcookies = rUrl.Split(new[] { ',' }).ToList();
                return m_rcookies;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("透传配置异常发生", ex);
                // On failure the default list is cached, so the file is not read again until
                // SetCookiesIsOpen clears the cache.
                m_rcookies = defaultstr.Split(new[] { ',' }).ToList();
                return m_rcookies;
            }
        }
        #endregion
        #region 公共配置
        /// <summary>
        /// Loads the shared AppConfig entry from the application-wide app.ini. A default
        /// AppBidSettingItem is returned when the file or value is missing, decryption gives an
        /// empty string, deserialization gives null, or an exception occurs.
        /// </summary>
        public static AppBidSettingItem GetAppSetting()
        {
            AppBidSettingItem apb = new AppBidSettingItem();
            try
            {
                string fullPath1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                fullPath1 = Path.Combine(fullPath1, "app.ini");
                // This checks the file itself, whereas GetMUserTemp checks only the Config folder.
                if (!File.Exists(fullPath1)) return apb;
                IniFileHelper ff = new IniFileHelper(fullPath1);
                string infoJson = ff.ReadString("Config", "AppConfig", string.Empty);
                if (string.IsNullOrEmpty(infoJson)) return apb;
                infoJson = MyEncryptor.Local.MyDecryption(infoJson);
                if (string.IsNullOrEmpty(infoJson)) return apb;
                apb = MyJson.Deserialize<AppBidSettingItem>(infoJson);
                if (apb == null)
                {
                    apb = new AppBidSettingItem();
                    return apb;
                }
                return apb;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("公共配置获取异常发生", ex);
                // If deserialization threw, apb still holds the default instance created at the
                // top, and that is what the finally block applies.
                return apb;
            }
            finally
            {
                // The finally block runs on every return path, the early ones included, so the
                // proxy flag and security protocol are always applied from apb, even when apb
                // holds default values.
                if (HttpRequestConfig.IsProxyOpen != apb.IsProxyOpen)
                    HttpRequestConfig.IsProxyOpen = apb.IsProxyOpen;
                // SecurityProtocolType is held as a number in the settings item and is cast to
                // ESecurityProtocolType before being applied.
                HttpRequestBase.SetSecurityProtocol((ESecurityProtocolType)apb.SecurityProtocolType, false);
            }

        }
        /// <summary>
        /// Encrypts and saves the settings under Config/AppConfig with UpdateFile, then applies
        /// their proxy flag and security protocol to the HTTP layer.
        /// </summary>
        public static void SetAppSetting(AppBidSettingItem settingItem)
        {
            // A null argument returns before the try, so nothing is saved and the HTTP settings
            // are left unchanged.
            if (settingItem == null) return;
            try
            {
                // Write failures are logged here and not rethrown. The outer finally applies the
                // settings to HttpRequestConfig and HttpRequestBase either way, so after a failed
                // save the in-memory state can differ from the file.
                try
                {
                    string json = MyJson.SerializeObject(settingItem);
                    json = MyEncryptor.Local.MyEncryption(json);

                    string fullPath1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                    if (!Directory.Exists(fullPath1)) Directory.CreateDirectory(fullPath1);
                    fullPath1 = Path.Combine(fullPath1, "app.ini");
                    IniFileHelper ff = new IniFileHelper(fullPath1);
                    ff.WriteString("Config", "AppConfig", json);
                    ff.UpdateFile();
                }
                catch (Exception ex)
                {
                    BidQH360Log.BidQH360.Print.Error("公共配置抽取异常发生", ex);
                }
            }
            finally
            {
                // IsProxyOpen is assigned only when it changes, while the security protocol is set
                // on every call.
                if (HttpRequestConfig.IsProxyOpen != settingItem.IsProxyOpen)
                    HttpRequestConfig.IsProxyOpen = settingItem.IsProxyOpen;
                HttpRequestBase.SetSecurityProtocol((ESecurityProtocolType)settingItem.SecurityProtocolType, false);
            }
        }
        #endregion
        #region 用户列配置
        /// <summary>
        /// 列表自定义
        /// </summary>
        public static Dictionary<string, MColumnSetItem> ColumnUserSelfDictionary
        {
            get
            {
                // Loads on first access only. GetUserSelfColumnSet never returns null, so the
                // field stays non-null afterwards, and a later change of DBKey.UserNameIndex does
                // not trigger a reload.
                if (m_columnUserSelfDictionary == null)
                    m_columnUserSelfDictionary = GetUserSelfColumnSet();
                return m_columnUserSelfDictionary;
            }
        }
        /// <summary>
        /// 设置登录用户列配置信息
        /// </summary>
        public static void SetUserSelfColumnSet()
        {
            try
            {
                // Reading the property first loads the layout from disk if that has not happened
                // yet, so the saved JSON is always the current in-memory layout.
                string json = MyJson.SerializeObject(ColumnUserSelfDictionary);
                json = MyEncryptor.Local.MyEncryption(json);
                string path = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                string sCookie = Path.Combine(path, "app.ini");
                IniFileHelper ff = new IniFileHelper(sCookie);
                // The key is UserSelfBidLie followed by the user index, matching the key read in
                // GetUserSelfColumnSet.
                ff.WriteString("Config", "UserSelfBidLie" + DBKey.UserNameIndex.ToString(), json);
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("设置登录用户列配置信息->设置异常发生", ex);
            }
        }

        /// <summary>
        /// 获取登录用户配置的列信息
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, MColumnSetItem> GetUserSelfColumnSet()
        {
            // This empty dictionary is the result for a missing file, an empty key, an empty
            // decryption result, a null deserialization or an exception. That empty result later
            // makes UpdateUserColumn step 300 seed the layout from the defaults.
            Dictionary<string, MColumnSetItem> columnSetlist = new Dictionary<string, MColumnSetItem>();
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                string sCookie = Path.Combine(path, "app.ini");
                if (!File.Exists(sCookie)) return columnSetlist;

                IniFileHelper ff = new IniFileHelper(sCookie);
                string json = ff.ReadString("Config", "UserSelfBidLie" + DBKey.UserNameIndex.ToString(), string.Empty);
                if (string.IsNullOrEmpty(json)) return columnSetlist;
                json = MyEncryptor.Local.MyDecryption(json);
                if (string.IsNullOrEmpty(json)) return columnSetlist;

                // The deserialized dictionary is returned as is, so entries may be missing
                // compared with ColumnDefaultDictionary until the 400 step adds them.
                Dictionary<string, MColumnSetItem> columnUserSelfDictionary = MyJson.Deserialize<Dictionary<string, MColumnSetItem>>(json);
                if (columnUserSelfDictionary == null)
                {
                    return columnSetlist;
                }
                return columnUserSelfDictionary;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("公共配置获取异常发生", ex);
                return columnSetlist;
            }
        }

        /// <summary>
        /// Records the highest column upgrade step applied for this user under UpgradeVersionLie
        /// followed by the user index.
        /// </summary>
        private static void SetUserBidLieVersion(int upgradeVersion)
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                string sCookie = Path.Combine(path, "app.ini");
                IniFileHelper ff = new IniFileHelper(sCookie);
                ff.WriteString("Config", "UpgradeVersionLie" + DBKey.UserNameIndex.ToString(), upgradeVersion.ToString());
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("设置用户列升级信息异常发生", ex);
            }
        }
        /// <summary>
        /// Returns 0 when the file or key is missing or reading fails, which makes CheckUpgrade run
        /// every step.
        /// </summary>
        private static int GetUserBidLieVersion()
        {
            try
            {
                string path = ManagerFile.CurrentUserDataPath;
                string sCookie = Path.Combine(path, "app.ini");
                if (!File.Exists(sCookie)) return 0;
                IniFileHelper ff = new IniFileHelper(sCookie);
                string str = ff.ReadString("Config", "UpgradeVersionLie" + DBKey.UserNameIndex.ToString(), string.Empty);
                if (string.IsNullOrEmpty(str)) return 0;
                return MyConvert.ToInt(str);
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("获取升级列信息异常发生", ex);
                return 0;
            }
        }
        /// <summary>
        /// Applies one numbered migration to the user's column layout and saves it. CheckUpgrade
        /// calls it for steps above the stored version, in ascending order.
        /// </summary>
        private static void UpdateUserColumn(int upgradeVersion)
        {
            switch (upgradeVersion)
            {
                case 300:
                    {
                        // An empty layout, from a first run or unreadable saved data, is seeded
                        // with copies of every default column so that later edits do not change
                        // ColumnDefaultDictionary.
                        if (ColumnUserSelfDictionary == null || ColumnUserSelfDictionary.Count <= 0)
                        {
                            m_columnUserSelfDictionary = new Dictionary<string,MColumnSetItem>();
                            foreach (var panelHeaderPair in ColumnDefaultDictionary)
                                m_columnUserSelfDictionary[panelHeaderPair.Key] = panelHeaderPair.Value.Copy();
                        }
                        // Only the Visible flag changes, which enumeration allows because no keys
                        // are added or removed. For example, a user who had hidden M_AgencyName
                        // sees it again after this step.
                        foreach (var panelHeaderPair in ColumnUserSelfDictionary)
                        {
                            if (m_columnUpgrade[300].Contains(panelHeaderPair.Key))
                                panelHeaderPair.Value.Visible = true;
                        }
                        SetUserSelfColumnSet();
                    }
                    break;
                case 400:
                    {
                        // Adds any default column the user lacks as a copy, and resets the Index
                        // of existing ones to the default order while keeping their Visible and
                        // Width values. For example, a saved M_Name with Index 7 goes back to
                        // Index 3.
                        foreach (var panelHeaderPair in ColumnDefaultDictionary)
                        {
                            // The dictionary being changed here is not the one being enumerated,
                            // so adding keys inside the loop is allowed.
                            if (!ColumnUserSelfDictionary.ContainsKey(panelHeaderPair.Key))
                                ColumnUserSelfDictionary[panelHeaderPair.Key] = panelHeaderPair.Value.Copy();
                            else
                                ColumnUserSelfDictionary[panelHeaderPair.Key].Index = panelHeaderPair.Value.Index;
                        }
                        SetUserSelfColumnSet();
                    }
                    break;
                case 500:
                    // The layout is rebuilt into a new dictionary because a key cannot be renamed
                    // in place.
                    Dictionary<string, MColumnSetItem> columnDictionary = new Dictionary<string, MColumnSetItem>();
                    foreach (var panelHeaderPair in ColumnUserSelfDictionary)
                    {
                        // Re-keys the M_UnitName entry as M_UnitFullName unless that key already
                        // exists. The same MColumnSetItem object is reused, so its ColumnName
                        // still reads M_UnitName.
                        if (panelHeaderPair.Key == "M_UnitName" && !ColumnUserSelfDictionary.ContainsKey("M_UnitFullName"))
                        {
                            columnDictionary.Add("M_UnitFullName", panelHeaderPair.Value);
                        }
                        else
                        {
                            columnDictionary.Add(panelHeaderPair.Key, panelHeaderPair.Value);
                        }
                    }
                    // Renumbers every column from 1 in the enumeration order of the rebuilt
                    // dictionary, whatever their old values, so gaps and duplicates disappear. For
                    // example, entries keyed M_SourceTibetanID, M_SourceID, M_Name and
                    // M_UnitFullName receive Index 1 to 4.
                    int index = 1;
                    foreach (var panelHeaderPair in columnDictionary)
                    {
                        panelHeaderPair.Value.Index = index++;
                    }
                    // The cached field is swapped for the rebuilt dictionary before saving, so
                    // SetUserSelfColumnSet serializes the new keys.
                    m_columnUserSelfDictionary = columnDictionary;
                    SetUserSelfColumnSet();
                    break;
            }
        }

        /// <summary>
        /// Brings the user's saved column layout up to the newest step in m_upgradeVersion and
        /// records that step.
        /// </summary>
        public static void CheckUpgrade()
        {
            int upgradeversion = GetUserBidLieVersion();
            int tem = upgradeversion;
            // Walks the steps in list order, which is ascending, so tem ends as the highest step
            // applied. A stored 300 runs 400 and 500 and stores 500; a stored 0 runs all three; a
            // stored 500 runs none.
            foreach (var item in m_upgradeVersion)
            {
                if (upgradeversion < item)
                {
                    UpdateUserColumn(item);
                    tem = item;
                }
            }
            // The version is written only when at least one step ran.
            if (tem != upgradeversion)
                SetUserBidLieVersion(tem);
        }
        #endregion

        #region 冻结列数
        /// <summary>
        /// A value of -1 marks the count as not yet loaded; any other value is the cached count.
        /// </summary>
        private static int m_defaultFrozenCount = -1;
        public static int FrozenColumnCount
        {
            get
            {
                // On first use, reads FrozenCount followed by the user index, defaulting to 5. An
                // exception caches 0 instead.
                if (m_defaultFrozenCount == -1)
                {
                    try
                    {
                        string path = ManagerFile.CurrentUserDataPath;
                        if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                        string sCookie = Path.Combine(path, "app.ini");
                        IniFileHelper ff = new IniFileHelper(sCookie);
                        m_defaultFrozenCount = ff.ReadInteger("Config", "FrozenCount" + DBKey.UserNameIndex.ToString(), 5);
                    }
                    catch (Exception ex)
                    {
                        m_defaultFrozenCount = 0;
                        BidQH360Log.BidQH360.Print.Error("获取冷冻线路异常发生", ex);
                    }
                }

                // Negative stored values are clamped and cached as 0, so a stored -2 returns 0.
                if (m_defaultFrozenCount <= 0)
                    m_defaultFrozenCount = 0;
                return m_defaultFrozenCount;
            }
            set
            {
                try
                {
                    // The comparison is against the cache, so while the cache is still -1 any
                    // value is written, and setting the cached value again skips the write.
                    if (m_defaultFrozenCount != value)
                    {
                        string path = ManagerFile.CurrentUserDataPath;
                        if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                        string sCookie = Path.Combine(path, "app.ini");
                        IniFileHelper ff = new IniFileHelper(sCookie);
                        ff.WriteString("Config", "FrozenCount" + DBKey.UserNameIndex.ToString(), value.ToString());
                    }
                    // A negative value is still written to the file but leaves the cache
                    // unchanged. The getter keeps returning the previous count, or, if nothing was
                    // cached yet, the file value clamped to 0.
                    if (value >= 0) m_defaultFrozenCount = value;
                }
                catch (Exception ex)
                {
                    // A failure sets the cache to 0 for this process, whatever count the file
                    // holds.
                    m_defaultFrozenCount = 0;
                    BiddingLog.Common.Print.Error("冷冻线路设置异常发生", ex);
                }
            }
        }
        #endregion

        #region 默认查询历史记录
        /// <summary>
        /// Held in memory only, defaulting to 10 and never saved. It caps the list that
        /// AppendHistorySearch keeps.
        /// </summary>
        private static int m_maxHistory = 10;
        /// <summary>
        /// 最大搜索历史记录
        /// </summary>
        public static int MaxHistory
        {
            get
            {
                return m_maxHistory;
            }
            set
            {
                m_maxHistory = value;
            }
        }
        /// <summary>
        /// Overwrites the whole history for aUnique in the SearchHistory section of the
        /// application-wide app.ini, so each aUnique keeps its own encrypted JSON list.
        /// </summary>
        public static void SetHistorySearch(string aUnique, List<string> historysearch)
        {
            try
            {
                string json = MyJson.SerializeObject(historysearch);
                json = MyEncryptor.Local.MyEncryption(json);
                string fullPath1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");

                // The Config folder is created if needed, so the first saved search can be
                // written.
                if (!Directory.Exists(fullPath1)) Directory.CreateDirectory(fullPath1);
                fullPath1 = Path.Combine(fullPath1, "app.ini");
                IniFileHelper ff = new IniFileHelper(fullPath1);
                ff.WriteString("SearchHistory", aUnique, json);
            }
            catch
            {
                // The error is logged without the exception object and swallowed, so callers
                // cannot tell that the save failed.
                BidQH360Log.Common.Print.Error("列表查询历史记录设置异常发生");
            }
        }

        /// <summary>
        /// 获取搜索历史查询
        /// </summary>
        /// <returns></returns>
        public static List<string> GetHistorySearch(string aUnique)
        {
            try
            {
                List<string> c = new List<string>();
                string fullPath1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
                // Returns an empty list when the Config folder is missing, the key is empty, or
                // decryption gives an empty string.
                if (!Directory.Exists(fullPath1)) return c;
                fullPath1 = Path.Combine(fullPath1, "app.ini");
                IniFileHelper ff = new IniFileHelper(fullPath1);
                string infoJson = ff.ReadString("SearchHistory", aUnique, string.Empty);
                if (string.IsNullOrEmpty(infoJson)) return c;
                infoJson = MyEncryptor.Local.MyDecryption(infoJson);
                if (string.IsNullOrEmpty(infoJson)) return c;
                // The deserialized list is returned as is, with the most recent search first, as
                // written by AppendHistorySearch.
                c = MyJson.Deserialize<List<string>>(infoJson);
                return c;
            }
            catch
            {
                BidQH360Log.Common.Print.Error("历史查询记录获取异常发生");
                return new List<string>();
            }
        }
        /// <summary>
        /// 增加搜索历史记录
        /// </summary>
        /// <param name="historysearch"></param>
        /// <returns></returns>
        public static List<string> AppendHistorySearch(string aUnique, List<string> historysearch)
        {
            try
            {
                List<string> LastSearchs = GetHistorySearch(aUnique);
                // A null result from GetHistorySearch is replaced with an empty list so the merge
                // below always has something to add.
                if (LastSearchs == null) LastSearchs = new List<string>();
                // New entries go in front of the stored ones. AddRange modifies the list the
                // caller passed in, so it also ends up holding the old history.
                historysearch.AddRange(LastSearchs);
                // Distinct keeps each string's first occurrence, comparing case-sensitively, so a
                // repeated search moves to the front instead of appearing twice.
                historysearch = historysearch.Distinct().ToList();
                // Trims the list to MaxHistory. With stored a,b,c and a limit of 3, appending c
                // gives c,a,b,c and then c,a,b, while appending d gives d,a,b,c and then d,a,b.
                if (historysearch.Count > m_maxHistory)
                    historysearch = historysearch.GetRange(0, m_maxHistory);
                SetHistorySearch(aUnique, historysearch);
                return historysearch;
            }
            catch
            {
                // A null historysearch or a negative MaxHistory makes the calls above throw. The
                // result is then an empty list, and nothing is saved.
                BidQH360Log.Common.Print.Error("列表查询历史记录设置异常发生");
                return new List<string>();
            }
        }
        /// <summary>
        /// 增加搜索历史记录
        /// </summary>
        /// <param name="historysearch"></param>
        /// <returns></returns>
        public static List<string> AppendHistorySearch(string aUnique, string historysearch)
        {
            // Wraps the single search string in a list so it follows the same merge, deduplicate
            // and trim path.
            return AppendHistorySearch(aUnique, new List<string>() { historysearch });
        }
        /// <summary>
        /// 删除搜索历史记录
        /// </summary>
        /// <param name="historysearch"></param>
        /// <returns></returns>
        public static List<string> DelHistorySearch(string aUnique, List<string> historysearch)
        {
            try
            {
                List<string> LastSearchs = GetHistorySearch(aUnique);
                // An empty or missing stored history returns an empty list without writing
                // anything.
                if (LastSearchs == null || LastSearchs.Count <= 0) return new List<string>();
                // Except removes every occurrence of the given strings and also drops duplicates
                // among the rest, so stored a,b,a,c minus b gives a,c.
                LastSearchs = LastSearchs.Except(historysearch).ToList();
                SetHistorySearch(aUnique, LastSearchs);
                return LastSearchs;
            }
            catch
            {
                BidQH360Log.Common.Print.Error("列表查询历史记录设置异常发生");
                return new List<string>();
            }
        }
        /// <summary>
        /// 删除搜索历史记录
        /// </summary>
        /// <param name="historysearch"></param>
        /// <returns></returns>
        public static List<string> DelHistorySearch(string aUnique, string historysearch)
        {
            // Wraps the single search string in a list and removes it the same way.
            return DelHistorySearch(aUnique, new List<string>() { historysearch });
        }
        /// <summary>
        /// 删除搜索历史记录
        /// </summary>
        /// <returns></returns>
        public static List<string> DelHistorySearch(string aUnique)
        {
            // Clears the history by saving an empty list rather than removing the key, so
            // GetHistorySearch later deserializes an empty list.
            SetHistorySearch(aUnique, new List<string>());
            return new List<string>();
        }
        #endregion

    }
}
