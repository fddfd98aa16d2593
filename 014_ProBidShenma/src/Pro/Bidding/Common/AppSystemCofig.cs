/*
 * Stores this client's settings as JSON text, encrypted with MyEncryptor.Local, in an INI file
 * named ManagerFile.AppSettingFileName. There are two copies of that file. One under
 * ManagerFile.CurrentUserDataPath holds the per-user data: the grid column layout, the
 * frozen-column count, the layout's migration level, the download and cookie flags and the cookie
 * user list. Most of those keys end in DBKey.UserNameIndex, so each user index keeps its own
 * entries. The other copy, under the application's SettingDataDirectory, holds the temporary user
 * data, the bid settings and the search histories. The column layout is read lazily into a static
 * cache, and CheckUpgrade moves it forward through the versions 300, 400 and 500. Reading or
 * saving the bid settings also pushes the proxy and security-protocol options into the HTTP layer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Common.HttpRequest;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.Launcher;
using BidShenmaLog = Pro.BidShenma.Common.BidShenmaLog;

namespace Pro.Bidding.Common
{
    /// <summary>
    /// 系统参数配置
    /// </summary>
    public class AppSystemCofig
    {
        #region 表格列设置

        /// <summary>
        /// Cache behind ColumnUserSelfDictionary. It stays null until the first read, and
        /// SetTypeDefaultColumn may later replace it with a rebuilt dictionary.
        /// </summary>
        static Dictionary<string, MColumnSetItem> _columnUserSelfDictionary = null;
        /// <summary>
        /// 用户自己设置的列
        /// </summary>
        public static Dictionary<string, MColumnSetItem> ColumnUserSelfDictionary
        {
            // Loads the layout only on first access. ReadUserSelfColumnSet returns an empty
            // dictionary rather than null, so an empty result is cached too and the file is not
            // read again in this process.
            get
            {
                if (_columnUserSelfDictionary == null)
                    _columnUserSelfDictionary = ReadUserSelfColumnSet();
                return _columnUserSelfDictionary;
            }
        }

        #region 数据库版本升级相关
        //添加新需要设置的列
        static Dictionary<int, List<string>> _p_DBAdd = new Dictionary<int, List<string>>()
        {
            {300,new List<string>(){ "TransactionPlatform", "ProvinceMOA", "Province", "Risk", "Kind", "CurrPackageNoticeCont", "Cityarea", "Subsection", "Source", "DetailSource", "NoticeRelease", "PurchaserNetwork", }} ,
            {400,new List<string>(){"PurchaserProjectNumber","PTreasurerTel","WinningConsultant","WinningConsultantTreasurer","PurchaserSupplierCode","PurchaserSupplierType","AgencySupplierName"}}
        };
        //初始的设置了哪些数据库版本
        static List<int> _p_DBVersion = new List<int>() { 300, 400, 500};

        //默认列设置
        public static Dictionary<string, MColumnSetItem> ColumnDefaultDictionary = new Dictionary<string, MColumnSetItem>()
        {
            { "SerialNum", new MColumnSetItem(){ ColumnName ="SerialNum" , DisplayName="序号数值", Index=1, Visible=true, Width=87}},
            { "NoticeType", new MColumnSetItem(){ ColumnName ="NoticeType" , DisplayName="类型", Index=2, Visible=true, Width=87}},
            { "NoticeStage", new MColumnSetItem(){ ColumnName ="NoticeStage" , DisplayName="公告分类", Index=3, Visible=true, Width=180}},
            { "NoticeState", new MColumnSetItem(){ ColumnName ="NoticeState" , DisplayName="状态", Index=4, Visible=true, Width=130}},
            { "ReferenceNumber", new MColumnSetItem(){ ColumnName ="ReferenceNumber" , DisplayName="关系编号", Index=5, Visible=false, Width=130}},
            { "TransactionPlatform", new MColumnSetItem(){ ColumnName ="TransactionPlatform" , DisplayName="工作台", Index=6, Visible=true, Width=100}},
            { "ProvinceMOA", new MColumnSetItem(){ ColumnName ="ProvinceMOA" , DisplayName="长电信息", Index=7, Visible=true, Width=100}},
            { "Province", new MColumnSetItem(){ ColumnName ="Province" , DisplayName="省份", Index=8, Visible=true, Width=100}},
            { "Risk", new MColumnSetItem(){ ColumnName ="Risk" , DisplayName="风险", Index=9, Visible=true, Width=100}},
            { "Kind", new MColumnSetItem(){ ColumnName ="Kind" , DisplayName="网络类型", Index=10, Visible=true, Width=100}},
            { "CurrPackageNoticeCont", new MColumnSetItem(){ ColumnName ="CurrPackageNoticeCont" , DisplayName="公告次数", Index=11, Visible=true, Width=100}},
            { "Cityarea", new MColumnSetItem(){ ColumnName ="Cityarea" , DisplayName="地市区县", Index=12, Visible=true, Width=100}},
            { "Subsection", new MColumnSetItem(){ ColumnName ="Subsection" , DisplayName="阶段", Index=13, Visible=true, Width=100}},
            { "Source", new MColumnSetItem(){ ColumnName ="Source" , DisplayName="来源", Index=14, Visible=true, Width=100}},
            { "DetailSource", new MColumnSetItem(){ ColumnName ="DetailSource" , DisplayName="来源明细", Index=15, Visible=true, Width=100}},
            { "NoticeRelease", new MColumnSetItem(){ ColumnName ="NoticeRelease" , DisplayName="发布方式", Index=16, Visible=true, Width=100}},
            { "PurchaserNetwork", new MColumnSetItem(){ ColumnName ="PurchaserNetwork" , DisplayName="采购网络", Index=17, Visible=true, Width=100}},
            { "Title", new MColumnSetItem(){ ColumnName ="Title" , DisplayName="标题", Index=18, Visible=false, Width=100}},
            { "UpdateNoticeRelease", new MColumnSetItem(){ ColumnName ="UpdateNoticeRelease" , DisplayName="发布时间", Index=19, Visible=false, Width=100}},
            { "Time", new MColumnSetItem(){ ColumnName ="Time" , DisplayName="项目时间(绑定部分)", Index=20, Visible=false, Width=100}},
            { "PurchaserTreasurer", new MColumnSetItem(){ ColumnName ="PurchaserTreasurer" , DisplayName="采购联系人", Index=21, Visible=false, Width=100}},
            { "PurchaserName", new MColumnSetItem(){ ColumnName ="PurchaserName" , DisplayName="采购联系单位", Index=22, Visible=false, Width=100}},
            { "PurchaserProjectNumber", new MColumnSetItem(){ ColumnName ="PurchaserProjectNumber" , DisplayName="项目编号", Index=23, Visible=true, Width=100}},
            { "PurchaserAgency", new MColumnSetItem(){ ColumnName ="PurchaserAgency" , DisplayName="采购单位(业主)", Index=24, Visible=false, Width=100}},
            { "PTreasurerTel", new MColumnSetItem(){ ColumnName ="PTreasurerTel" , DisplayName="联系人电话", Index=25, Visible=true, Width=100}},
            { "PurchaserTel", new MColumnSetItem(){ ColumnName ="PurchaserTel" , DisplayName="采购人电话", Index=26, Visible=false, Width=100}},
            { "WinningConsultant", new MColumnSetItem(){ ColumnName ="WinningConsultant" , DisplayName="采购代理机构", Index=27, Visible=true, Width=100}},
            { "Purchaser", new MColumnSetItem(){ ColumnName ="Purchaser" , DisplayName="采购人", Index=28, Visible=false, Width=100}},
            { "WinningConsultantTreasurer", new MColumnSetItem(){ ColumnName ="WinningConsultantTreasurer" , DisplayName="代理机构联系人", Index=29, Visible=true, Width=100}},
            { "WinningTreasurerTel", new MColumnSetItem(){ ColumnName ="WinningTreasurerTel" , DisplayName="代理机构电话", Index=30, Visible=false, Width=100}},
            { "WinningConsultantTel", new MColumnSetItem(){ ColumnName ="WinningConsultantTel" , DisplayName="代理人联系电话", Index=31, Visible=false, Width=100}},
            { "PlatformSource", new MColumnSetItem(){ ColumnName ="PlatformSource" , DisplayName="商机来源", Index=32, Visible=false, Width=100}},
            { "PurchaserSupplierCode", new MColumnSetItem(){ ColumnName ="PurchaserSupplierCode" , DisplayName="甲方供应商代码", Index=33, Visible=true, Width=100}},
            { "PurchaserSupplierName", new MColumnSetItem(){ ColumnName ="PurchaserSupplierName" , DisplayName="甲方供应商名称", Index=34, Visible=false, Width=100}},
            { "PurchaserSupplierType", new MColumnSetItem(){ ColumnName ="PurchaserSupplierType" , DisplayName="甲方供应商类型", Index=35, Visible=true, Width=100}},
            { "AgencySupplierCode", new MColumnSetItem(){ ColumnName ="AgencySupplierCode" , DisplayName="代理供应商代码", Index=36, Visible=false, Width=100}},
            { "AgencySupplierName", new MColumnSetItem(){ ColumnName ="AgencySupplierName" , DisplayName="代理供应商名称", Index=37, Visible=true, Width=100}},
            { "AgencySupplierType", new MColumnSetItem(){ ColumnName ="AgencySupplierType" , DisplayName="代理供应商类型", Index=38, Visible=false, Width=100}},
            { "AgencySupplierTreasurer", new MColumnSetItem(){ ColumnName ="AgencySupplierTreasurer" , DisplayName="代理机构联系人", Index=39, Visible=false, Width=100}},
            { "AgencySupplierCodePhone", new MColumnSetItem(){ ColumnName ="AgencySupplierCodePhone" , DisplayName="代理机构电话2", Index=40, Visible=false, Width=100}},
            { "AgencySupplierTel1", new MColumnSetItem(){ ColumnName ="AgencySupplierTel1" , DisplayName="代理机构联系电话1", Index=41, Visible=false, Width=100}},
            { "PurchaserConcatName", new MColumnSetItem(){ ColumnName ="PurchaserConcatName" , DisplayName="采购人联系人", Index=42, Visible=false, Width=100}},
            { "PurchaserConcatNumber", new MColumnSetItem(){ ColumnName ="PurchaserConcatNumber" , DisplayName="采购人联系电话", Index=43, Visible=false, Width=100}},
            { "PurchaserConcatUID", new MColumnSetItem(){ ColumnName ="PurchaserConcatUID" , DisplayName="采购人联系邀标", Index=44, Visible=false, Width=100}},
            { "AgencyConcatName", new MColumnSetItem(){ ColumnName ="AgencyConcatName" , DisplayName="代理人联系人", Index=45, Visible=false, Width=100}},
            { "AgencyConcatNumber", new MColumnSetItem(){ ColumnName ="AgencyConcatNumber" , DisplayName="代理人联系电如", Index=46, Visible=false, Width=100}},
            { "AgencyConcatUID", new MColumnSetItem(){ ColumnName ="AgencyConcatUID" , DisplayName="代理人联系邀标", Index=47, Visible=false, Width=100}},
            { "PackageName", new MColumnSetItem(){ ColumnName ="PackageName" , DisplayName="标包名称", Index=48, Visible=false, Width=100}},
            { "PackageNumber", new MColumnSetItem(){ ColumnName ="PackageNumber" , DisplayName="标包编号", Index=49, Visible=false, Width=100}},
            { "PackageType", new MColumnSetItem(){ ColumnName ="PackageType" , DisplayName="标包类型", Index=50, Visible=false, Width=100}},
            { "WinningName1", new MColumnSetItem(){ ColumnName ="WinningName1" , DisplayName="中投报单位", Index=51, Visible=false, Width=100}},
            { "WinningTreasurer1", new MColumnSetItem(){ ColumnName ="WinningTreasurer1" , DisplayName="中投报联系人", Index=52, Visible=false, Width=100}},
            { "WinningCode1", new MColumnSetItem(){ ColumnName ="WinningCode1" , DisplayName="中投报联系单号", Index=53, Visible=false, Width=100}},
            { "WinningPhones", new MColumnSetItem(){ ColumnName ="WinningPhones" , DisplayName="中投报联系邀标", Index=54, Visible=false, Width=100}},
            { "BidTimeStatus", new MColumnSetItem(){ ColumnName ="BidTimeStatus" , DisplayName="投标时状态", Index=55, Visible=false, Width=100}},
            { "ClarificationDocumentsDeadline", new MColumnSetItem(){ ColumnName ="ClarificationDocumentsDeadline" , DisplayName="澄清截稿时间", Index=56, Visible=false, Width=100}},
            { "ContractStatus", new MColumnSetItem(){ ColumnName ="ContractStatus" , DisplayName="合同状态", Index=57, Visible=false, Width=100}},
            { "BidTimeStatusSortValue", new MColumnSetItem(){ ColumnName ="BidTimeStatusSortValue" , DisplayName="投标状态值", Index=58, Visible=false, Width=100}},
            { "ExpiredDays", new MColumnSetItem(){ ColumnName ="ExpiredDays" , DisplayName="投标剩余天数", Index=59, Visible=false, Width=100}},
            { "CIP_Num", new MColumnSetItem(){ ColumnName ="CIP_Num" , DisplayName="测试1", Index=60, Visible=false, Width=100}},
            { "Web_URL", new MColumnSetItem(){ ColumnName ="Web_URL" , DisplayName="测试2", Index=61, Visible=false, Width=100}},
            { "Source_Country", new MColumnSetItem(){ ColumnName ="Source_Country" , DisplayName="测试3", Index=62, Visible=false, Width=100}},
            { "Currency", new MColumnSetItem(){ ColumnName ="Currency" , DisplayName="币种", Index=63, Visible=true, Width=110}},
            { "Rate", new MColumnSetItem(){ ColumnName ="Rate" , DisplayName="汇率", Index=64, Visible=true, Width=80}},
            { "Amt", new MColumnSetItem(){ ColumnName ="Amt" , DisplayName="中标金额(万元)", Index=65, Visible=true, Width=120}},
            { "Purchaser_Project", new MColumnSetItem(){ ColumnName ="Purchaser_Project" , DisplayName="项目名称", Index=66, Visible=true, Width=300}},
            { "WinningName", new MColumnSetItem(){ ColumnName ="WinningName" , DisplayName="中标单位名称", Index=67, Visible=true, Width=100}},
            { "WinningName2", new MColumnSetItem(){ ColumnName ="WinningName2" , DisplayName="中标单位2", Index=68, Visible=true, Width=107}},
            { "WinningName3", new MColumnSetItem(){ ColumnName ="WinningName3" , DisplayName="链家单位", Index=69, Visible=true, Width=154}},
            { "WinningLiaisonMan", new MColumnSetItem(){ ColumnName ="WinningLiaisonMan" , DisplayName="中标联系人", Index=70, Visible=true, Width=100}},
            { "WinningLiaisonTel", new MColumnSetItem(){ ColumnName ="WinningLiaisonTel" , DisplayName="中标联系人1", Index=71, Visible=true, Width=100}},
            { "WinningLiaisonMobilePhone", new MColumnSetItem(){ ColumnName ="WinningLiaisonMobilePhone" , DisplayName="中标联系邀标", Index=72, Visible=true, Width=100}},
            { "WinningLiaisonEmail", new MColumnSetItem(){ ColumnName ="WinningLiaisonEmail" , DisplayName="中标联系邮箱", Index=73, Visible=true, Width=110}},
            { "WinningAgencyName", new MColumnSetItem(){ ColumnName ="WinningAgencyName" , DisplayName="中标代理机构", Index=74, Visible=true, Width=100}},
            { "WinningAgencyLiaisonMan", new MColumnSetItem(){ ColumnName ="WinningAgencyLiaisonMan" , DisplayName="代理机构联系人", Index=75, Visible=true, Width=100}},
            { "WinningAgencyLiaisonTel", new MColumnSetItem(){ ColumnName ="WinningAgencyLiaisonTel" , DisplayName="代理机构联系人1", Index=76, Visible=true, Width=125}},
            { "WinningAgencyLiaisonMobilePhone", new MColumnSetItem(){ ColumnName ="WinningAgencyLiaisonMobilePhone" , DisplayName="代理机构联系邀标", Index=77, Visible=true, Width=100}},
            { "WinningAgencyLiaisonEmail", new MColumnSetItem(){ ColumnName ="WinningAgencyLiaisonEmail" , DisplayName="代理机构联系邮箱", Index=78, Visible=true, Width=123}},
            { "PackageNameChanged", new MColumnSetItem(){ ColumnName ="PackageNameChanged" , DisplayName="标包名称或编号是否曾做修改", Index=79, Visible=false, Width=100}},
            { "PackageNameChangeTime", new MColumnSetItem(){ ColumnName ="PackageNameChangeTime" , DisplayName="标包名称或编号修改时间", Index=80, Visible=true, Width=100}},
            { "PackageNameChangeType", new MColumnSetItem(){ ColumnName ="PackageNameChangeType" , DisplayName="标包名称或编号修改类型", Index=81, Visible=false, Width=100}},
            { "IsNeedSMS", new MColumnSetItem(){ ColumnName ="IsNeedSMS" , DisplayName="是否需要短信通知", Index=82, Visible=true, Width=100}},
            { "IsSetNotify", new MColumnSetItem(){ ColumnName ="IsSetNotify" , DisplayName="是否设置同步通知", Index=83, Visible=true, Width=100}},
            { "ExpertAddSpeech", new MColumnSetItem(){ ColumnName ="ExpertAddSpeech" , DisplayName="专家邀标陈述", Index=84, Visible=false, Width=100}},
            { "ExpertAddSpeechEndTime", new MColumnSetItem(){ ColumnName ="ExpertAddSpeechEndTime" , DisplayName="专家邀标陈述截止时间", Index=85, Visible=false, Width=100}},
            { "ExpertAddSpeechPlace", new MColumnSetItem(){ ColumnName ="ExpertAddSpeechPlace" , DisplayName="专家邀标陈述abc", Index=86, Visible=false, Width=100}},
            { "DocumentSigningDeadline", new MColumnSetItem(){ ColumnName ="DocumentSigningDeadline" , DisplayName="当前邀标间测试1", Index=87, Visible=false, Width=100}},
            { "CurrencyPriceControlUnit", new MColumnSetItem(){ ColumnName ="CurrencyPriceControlUnit" , DisplayName="当前邀标间测试2", Index=88, Visible=true, Width=180}},
            { "CurrencyPriceControlTime", new MColumnSetItem(){ ColumnName ="CurrencyPriceControlTime" , DisplayName="当前邀标间测试3", Index=89, Visible=true, Width=180}}
        };
        #endregion

        //当前是第几个被冻结的列
        static int _m_FrozenColumnCount = -1;
        /// <summary>
        /// 当前是第几个被冻结的列
        /// </summary>
        public static int FrozenColumnCount
        {
            get
            {
                // -1 means "not read yet". Once a value is cached, later gets skip the INI file
                // entirely.
                if (_m_FrozenColumnCount == -1)
                {
                    try
                    {
                        // The getter creates the user data directory even though it only reads, so
                        // the INI helper gets a path whose folder exists.
                        string strSettingDir = ManagerFile.CurrentUserDataPath;
                        if (!Directory.Exists(strSettingDir))
                            Directory.CreateDirectory(strSettingDir);
                        strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                        var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                        // The key ends in the user index, so each index has its own count. If
                        // nothing is stored, 5 is passed as the fallback.
                        _m_FrozenColumnCount = ini.ReadInteger(ManagerFile.SecAppClient, ManagerFile.KeyFrozenColumnCount + DBKey.UserNameIndex, 5);
                    }
                    catch (Exception ex)
                    {
                        // If the read fails, the cache becomes 0. Because 0 is no longer the -1
                        // sentinel, the file is not retried in this process.
                        _m_FrozenColumnCount = 0;
                        BidShenmaLog.BidShenma.Print.Error("读取列冻结出错。", ex);
                    }
                }
                // Clamps stored negative values. For example, a stored -3 yields and caches 0.
                if (_m_FrozenColumnCount <= 0)
                    _m_FrozenColumnCount = 0;
                return _m_FrozenColumnCount;
            }
            // Writes the new count to the INI file, then updates the cache. The two steps follow
            // different rules, shown below.
            set
            {
                try
                {
                    // Compares against the cached field, not the file. If the getter never ran,
                    // the cache still holds -1, so the first set always writes. Setting 5 when 5
                    // is already cached writes nothing.
                    if (!(_m_FrozenColumnCount == value))
                    {
                        string strSettingDir = ManagerFile.CurrentUserDataPath;
                        if (!Directory.Exists(strSettingDir))
                            Directory.CreateDirectory(strSettingDir);
                        strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                        var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                        ini.WriteString(ManagerFile.SecAppClient, ManagerFile.KeyFrozenColumnCount + DBKey.UserNameIndex, value.ToString());
                    }
                    // A negative value has already been written to the file but is not cached. The
                    // current process keeps the old count, and the next getter read clamps the
                    // stored value to 0.
                    if (value >= 0)
                        _m_FrozenColumnCount = value;
                }
                catch (Exception ex)
                {
                    // When the write fails, the cache drops to 0, whatever value was requested.
                    // The error goes to BiddingLog.Common, not the BidShenma log used elsewhere in
                    // this class.
                    _m_FrozenColumnCount = 0;
                    BiddingLog.Common.Print.Error("设置列冻结出错。", ex);
                }
            }
        }

        /// <summary>
        /// 保存用户的列设置。与表格DataGrid处的设置不同
        /// </summary>
        public static void SetUserSelfColumnSet()
        {
            // Errors are logged and swallowed, so callers cannot tell whether the layout was
            // saved.
            try
            {
                // Reading the property here triggers the lazy load if nothing has been read yet.
                // Calling this before any edit therefore just writes back the stored layout.
                string jsonStr = MyJson.SerializeObject(ColumnUserSelfDictionary);
                // The JSON is encrypted before storage. ReadUserSelfColumnSet reverses this with
                // MyDecryption in the opposite order: decrypt, then deserialize.
                jsonStr = MyEncryptor.Local.MyEncryption(jsonStr);

                string strSettingDir = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(strSettingDir))
                    Directory.CreateDirectory(strSettingDir);
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                // The key is KeyUserSelfColumn plus the user index, matching the key read by
                // ReadUserSelfColumnSet.
                ini.WriteString(ManagerFile.SecAppClient, ManagerFile.KeyUserSelfColumn + DBKey.UserNameIndex, jsonStr);
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("保存用户列设置出错", ex);
            }
        }

        /// <summary>
        /// Reads the saved layout for the current user index. Every failure path returns the same
        /// empty dictionary: missing file, empty key, empty decryption, null deserialization, or an
        /// exception.
        /// </summary>
        static Dictionary<string, MColumnSetItem> ReadUserSelfColumnSet()
        {
            Dictionary<string, MColumnSetItem> list = new Dictionary<string, MColumnSetItem>();
            try
            {
                string strSettingDir = ManagerFile.CurrentUserDataPath;
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                // Unlike the writers, this reader does not create the directory. A missing file
                // simply means no layout is saved.
                if (!File.Exists(strSettingDir))
                    return list;
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                string jsonStr = ini.ReadString(ManagerFile.SecAppClient, ManagerFile.KeyUserSelfColumn + DBKey.UserNameIndex, string.Empty);
                if (string.IsNullOrEmpty(jsonStr))
                    return list;
                // An empty decryption result is treated like a missing value, not as an error.
                jsonStr = MyEncryptor.Local.MyDecryption(jsonStr);
                if (string.IsNullOrEmpty(jsonStr))
                    return list;
                // The deserialized keys are used as stored, including a key renamed by the 500
                // migration step.
                Dictionary<string, MColumnSetItem> result = MyJson.Deserialize<Dictionary<string, MColumnSetItem>>(jsonStr);
                if (result == null)
                {
                    return list;
                }
                else
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("获取程序配置出错", ex);
            }
            // Reached only after an exception was logged. The caller gets an empty dictionary,
            // which CheckUpgrade's 300 step treats as "no user layout".
            return list;
        }

        /// <summary>
        /// 写入版本信息 1.0.0.300 写入版本信息为300
        /// </summary>
        static void WriteAppVersion(int value)
        {
            // Records the highest migration step applied to the column layout, stored per user
            // index under KeyDBVersion.
            try
            {
                string strSettingDir = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(strSettingDir))
                    Directory.CreateDirectory(strSettingDir);
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                // The value is stored as decimal text and read back with MyConvert.ToInt in
                // ReadAppVersion.
                ini.WriteString(ManagerFile.SecAppClient, ManagerFile.KeyDBVersion + DBKey.UserNameIndex, value.ToString());
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("写入配置版本信息出错", ex);
            }
        }

        /// <summary>
        /// 读取版本信息 1.0.0.300 返回300 1.0.0.x开头
        /// </summary>
        static int ReadAppVersion()
        {
            // Returns the stored migration level, or 0 when there is none.
            try
            {
                string strSettingDir = ManagerFile.CurrentUserDataPath;
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                // A missing file, an empty key or an exception all give 0. As a result,
                // CheckUpgrade runs every step, starting at 300, for a new user.
                if (!File.Exists(strSettingDir))
                    return 0;
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                string strValue = ini.ReadString(ManagerFile.SecAppClient, ManagerFile.KeyDBVersion + DBKey.UserNameIndex, string.Empty);
                if (string.IsNullOrEmpty(strValue))
                    return 0;
                return MyConvert.ToInt(strValue);
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("读取配置版本信息出错", ex);
            }
            return 0;
        }

        /// <summary>
        /// Applies one migration step to the cached column layout and saves it. CheckUpgrade calls
        /// it in the ascending order 300, 400, 500, so each step sees the previous step's result.
        /// The method has no exception handling, so anything thrown here propagates out of
        /// CheckUpgrade.
        /// </summary>
        static void SetTypeDefaultColumn(int type)
        {
            //从旧版本写入数据
            if (type == 300)
            {
                //写入默认项目(第一次升级的时候可能用户配置不存在)
                if (ColumnUserSelfDictionary == null || ColumnUserSelfDictionary.Count <= 0)
                {
                    // The field is assigned directly here. The property reads below then return
                    // this seeded dictionary instead of reloading from the file.
                    _columnUserSelfDictionary = new Dictionary<string, MColumnSetItem>();
                    // Each default item goes through Copy() before being stored in the user
                    // layout.
                    foreach (var k in ColumnDefaultDictionary)
                        _columnUserSelfDictionary[k.Key] = k.Value.Copy();
                }
                //检查是否有新字段需要设为显示
                foreach (var k in ColumnUserSelfDictionary)
                {
                    // Only the columns listed for version 300 are forced visible. This applies
                    // even to columns the user had hidden, while all other columns keep their
                    // stored Visible flag.
                    if (_p_DBAdd[300].Contains(k.Key))
                        k.Value.Visible = true;
                }
                // Each step saves the layout as soon as it finishes, independently of the version
                // number that CheckUpgrade writes later.
                SetUserSelfColumnSet();
            }
            else if (type == 400)
            {
                //加载默认列
                foreach (var k in ColumnDefaultDictionary)
                {
                    //如果旧升级版中没有该列,则添加
                    if (!ColumnUserSelfDictionary.ContainsKey(k.Key))
                        ColumnUserSelfDictionary[k.Key] = k.Value.Copy();
                    else
                        ColumnUserSelfDictionary[k.Key].Index = k.Value.Index;//设置列的默认顺序
                }
                // The 400 step adds default columns missing from the user layout and resets
                // existing columns to their default Index. Their Visible and Width values are
                // kept.
                SetUserSelfColumnSet();
            }
            //保证第一列一致
            else if (type == 500)
            {
                // The 500 step rebuilds the dictionary under new keys. The "SerialNum" entry is
                // re-keyed as "SerialNum数值" without changing its ColumnName. If a "SerialNum数值"
                // key already exists, Add throws, and nothing in CheckUpgrade catches it.
                var property = new Dictionary<string, MColumnSetItem>();
                foreach (var item in ColumnUserSelfDictionary)
                {
                    //1.修改第一个默认公告序号列的英文字段(解决bug)
                    if (item.Key == "SerialNum")
                        property.Add("SerialNum数值", item.Value);
                    else
                        property.Add(item.Key, item.Value);
                }
                // Renumbers every column consecutively in the order the new dictionary enumerates
                // them. With three entries, for example, the indexes become 1, 2 and 3, replacing
                // whatever gaps or duplicates came before.
                int index = 1;
                foreach (var item in property)
                    item.Value.Index = index++;
                // The rebuilt dictionary replaces the cache, so later reads and saves use the
                // renamed key.
                _columnUserSelfDictionary = property;
                SetUserSelfColumnSet();
            }
        }

        /// <summary>
        /// 检查配置更新
        /// </summary>
        public static void CheckUpgrade()
        {
            // Walks the known versions in ascending order and applies each step newer than the
            // stored level. For a stored 300, steps 400 and 500 run and 500 is written. For a
            // stored 0, all three steps run. For a stored 500, nothing runs.
            int currApVersion = ReadAppVersion();
            //添加数据库升级项目
            int finalUserApVersion = currApVersion;
            // This relies on _p_DBVersion being sorted ascending, because each step builds on the
            // layout left by the one before.
            foreach (var k in _p_DBVersion)
            {
                //需要更新
                if (currApVersion < k)
                {
                    SetTypeDefaultColumn(k);
                    // Only the last step applied is remembered. The version is written once, after
                    // the loop, so if the process stops partway through, the completed steps run
                    // again on the next start.
                    finalUserApVersion = k;
                }
            }
            // Nothing is written when no step ran. WriteAppVersion swallows write failures, in
            // which case the steps are repeated on the next start.
            if (finalUserApVersion != currApVersion)
                WriteAppVersion(finalUserApVersion);
        }
        #endregion

        #region 全量/增量
        /// <summary>
        /// 设置是否记住下载配置
        /// </summary>
        public static void SetDownLoadConfig(bool value)
        {
            // Stores the flag as lowercase "true" or "false" under a key suffixed with the user
            // index.
            try
            {
                string strSettingDir = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(strSettingDir))
                    Directory.CreateDirectory(strSettingDir);
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                // DBKey.UserNameIndex.ToString() forms the same key text that GetDownLoadConfig
                // builds by concatenation.
                ini.WriteString(ManagerFile.SecAppClient, ManagerFile.KeyIsRecordDownLoadConfig + DBKey.UserNameIndex.ToString(), value.ToString().ToLower());
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("设置是否记住下载配置.设置文件路径", ex);
            }
        }

        /// <summary>
        /// 获取是否记住下载配置
        /// </summary>
        public static bool GetDownLoadConfig()
        {
            // Defaults to true. Only a stored value equal to "false", ignoring case, gives false.
            try
            {
                string strApp = ManagerFile.CurrentUserDataPath;
                // A missing user data directory returns true without touching the file.
                if (!Directory.Exists(strApp))
                    return true;
                strApp = Path.Combine(strApp, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strApp);
                // "true" is passed as the fallback, so a missing key reads as true, the same as an
                // empty value.
                string strResult = ini.ReadString(ManagerFile.SecAppClient, ManagerFile.KeyIsRecordDownLoadConfig + DBKey.UserNameIndex, "true");
                if (string.IsNullOrEmpty(strResult))
                    return true;
                if (strResult.ToString().ToLower() == "false")
                    return false;
                return true;
            }
            catch
            {
                // On an exception the flag reads as true, matching the other defaults in this
                // method.
                BidShenmaLog.BidShenma.Print.Error("获取是否记住下载配置.设置文件路径");
                return true;
            }
        }
        #endregion

        #region cookies 第二个账户登录
        /// <summary>
        /// 设置是否记住cookies配置
        /// </summary>
        public static void SetCookiesIsOpen(bool value)
        {
            // Saves the cookie flag and clears the cached user list.
            try
            {
                // Emptying the cache makes the next GetRCookiesConfig call read the list from the
                // file again.
                _rCookie = new List<string>();
                string strSettingDir = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(strSettingDir))
                    Directory.CreateDirectory(strSettingDir);
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                // This key has no user-index suffix, so every user index in this data directory
                // shares one value.
                ini.WriteString(ManagerFile.SecAppClient, ManagerFile.KeyIsRecordCookiesConfig, value.ToString().ToLower());
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("设置是否记住cookie配置.设置文件路径", ex);
            }
        }

        /// <summary>
        /// 获取是否记住cookies配置
        /// </summary>
        public static bool GetCookiesIsOpen()
        {
            // The defaults differ by case. A missing directory gives true, a missing key gives
            // false because "false" is the fallback passed in, an empty value gives true, and an
            // exception gives false.
            try
            {
                string strSettingDir = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(strSettingDir))
                    return true;
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                string strResult = ini.ReadString(ManagerFile.SecAppClient, ManagerFile.KeyIsRecordCookiesConfig, "false");
                if (string.IsNullOrEmpty(strResult))
                    return true;
                // Any stored text other than "false", ignoring case, counts as true.
                if (strResult.ToString().ToLower() == "false")
                    return false;
                return true;
            }
            catch
            {
                BidShenmaLog.BidShenma.Print.Error("设置是否记住cookie配置.设置文件路径");
                return false;
            }
        }

        /// <summary>
        /// Cached list of user names for cookie recording. An empty list means "not loaded yet", so
        /// it also triggers a reload.
        /// </summary>
        static List<string> _rCookie = new List<string>();

        /// <summary>
        /// 获取需要记住cookies的用户
        /// </summary>
        public static List<string> GetRCookiesConfig()
        {
            // Fallback user list text. It is stored when the file has no value, and used in memory
            // when reading fails.
            string strApp = "demouser";
            try
            {
                // Once loaded, the same list instance is returned on every call. A caller that
                // modifies the returned list therefore changes the cache as well.
                if (_rCookie.Count > 0)
                    return _rCookie;
                string strSettingDir = ManagerFile.CurrentUserDataPath;
                if (!Directory.Exists(strSettingDir))
                    Directory.CreateDirectory(strSettingDir);
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                // The stored text is lowercased before splitting. For example, "U1,U2" becomes the
                // entries "u1" and "u2".
                string strResult = ini.ReadString(ManagerFile.SecAppClient, ManagerFile.RCookiesConfig, "").ToLower();
                if (string.IsNullOrEmpty(strResult))
                {
                    // An empty value is replaced with the fallback and flushed with UpdateFile, so
                    // the file holds an explicit list from then on.
                    ini.WriteString(ManagerFile.SecAppClient, ManagerFile.RCookiesConfig, strApp);
                    ini.UpdateFile();
                    strResult = strApp;
                }
                // The text is split on commas without trimming. For example, "a, b" yields "a" and
                // " b".
                _rCookie = strResult.Split(',').ToList();
                return _rCookie;
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("设置是否记住cookie配置.设置文件路径", ex);
                // On an error the cache is set to the fallback list, so later calls return it
                // without retrying the file.
                _rCookie = strApp.Split(',').ToList();//写死记录cookies
                return _rCookie;
            }
        }
        #endregion

        /// <summary>
        /// 保存用户临时信息
        /// </summary>
        internal static void SetUserTemp(MUserTemp userTemp)
        {
            // Saves the temporary user data as encrypted JSON in the application-level settings
            // file. The key has no user-index suffix, so only one record exists for all users.
            try
            {
                string jsonStr = MyJson.SerializeObject(userTemp);
                jsonStr = MyEncryptor.Local.MyEncryption(jsonStr);

                // This path is built from the application's base directory, not from
                // CurrentUserDataPath.
                string strWorkPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ManagerFile.SettingDataDirectory);
                if (!Directory.Exists(strWorkPath))
                    Directory.CreateDirectory(strWorkPath);
                strWorkPath = Path.Combine(strWorkPath, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strWorkPath);
                ini.WriteString(ManagerFile.SecAppClient, ManagerFile.KeyUserTemp, jsonStr);
            }
            catch
            {
                // The exception is swallowed, and its details are not passed to the log.
                BidShenmaLog.BidShenma.Print.Error("设置用户临时信息出错");
            }
        }

        /// <summary>
        /// 获取用户临时信息
        /// </summary>
        internal static MUserTemp GetUserTemp()
        {
            // Returns a fresh MUserTemp when the directory is missing, the key is empty or
            // decryption yields nothing.
            try
            {
                MUserTemp userTemp = new MUserTemp();
                string strWorkPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ManagerFile.SettingDataDirectory);
                if (!Directory.Exists(strWorkPath))
                    return userTemp;
                strWorkPath = Path.Combine(strWorkPath, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strWorkPath);
                string jsonStr = ini.ReadString(ManagerFile.SecAppClient, ManagerFile.KeyUserTemp, string.Empty);
                if (string.IsNullOrEmpty(jsonStr))
                    return userTemp;
                jsonStr = MyEncryptor.Local.MyDecryption(jsonStr);
                if (string.IsNullOrEmpty(jsonStr))
                    return userTemp;
                // The result of MyJson.Deserialize is returned directly, with no replacement for
                // null, unlike GetAppSetting.
                userTemp = MyJson.Deserialize<MUserTemp>(jsonStr);
                return userTemp;
            }
            catch
            {
                BidShenmaLog.BidShenma.Print.Error("获取用户临时信息出错");
                // Every exception, whether from reading, decryption or parsing, gives a new
                // default object.
                return new MUserTemp();
            }
        }

        /// <summary>
        /// 获取程序设置
        /// </summary>
        public static AppBidSettingItem GetAppSetting()
        {
            // Reads the stored bid settings, falling back to a default AppBidSettingItem. In every
            // case it also applies the network options from whichever item is returned.
            AppBidSettingItem settingItem = new AppBidSettingItem();
            try
            {
                string strWorkPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ManagerFile.SettingDataDirectory);
                strWorkPath = Path.Combine(strWorkPath, ManagerFile.AppSettingFileName);
                // The early returns still run the finally block below, so a missing file pushes
                // the default item's proxy and protocol settings.
                if (!File.Exists(strWorkPath))
                    return settingItem;
                var ini = new Pro.Common.FileHelper.IniFileHelper(strWorkPath);
                string jsonStr = ini.ReadString(ManagerFile.SecAppClient, ManagerFile.KeyBidSetting, string.Empty);
                if (string.IsNullOrEmpty(jsonStr))
                    return settingItem;
                jsonStr = MyEncryptor.Local.MyDecryption(jsonStr);
                if (string.IsNullOrEmpty(jsonStr))
                    return settingItem;
                // If Deserialize throws, settingItem is still the default instance. The catch and
                // the finally then both use that instance.
                settingItem = MyJson.Deserialize<AppBidSettingItem>(jsonStr);
                if (settingItem == null)
                {
                    // A null parse result is replaced with a default item, so the finally block
                    // never reads from a null reference.
                    settingItem = new AppBidSettingItem();
                    return settingItem;
                }
                else
                {
                    return settingItem;
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("获取程序配置出错", ex);
                return settingItem;
            }
            finally
            {
                //设置网络选项
                if (HttpRequestConfig.IsProxyOpen != settingItem.IsProxyOpen)
                {
                    // The shared proxy flag is assigned only when it differs from the loaded
                    // value.
                    HttpRequestConfig.IsProxyOpen = settingItem.IsProxyOpen;
                }
                ////设置具体协议
                HttpRequestBase.SetSecurityProtocol((Pro.Common.HttpRequest.Enum.ESecurityProtocolType)settingItem.SecurityProtocolType, false);
            }
        }

        /// <summary>
        /// 设置程序配置
        /// </summary>
        public static void SetAppSetting(AppBidSettingItem settingItem)
        {
            // A null item returns before the try, so neither the save nor the network update in
            // the finally block happens.
            if (settingItem == null)
                return;
            try
            {
                // The whole item is saved as one encrypted JSON value under KeyBidSetting, which
                // GetAppSetting decrypts and parses.
                string jsonStr = MyJson.SerializeObject(settingItem);
                jsonStr = MyEncryptor.Local.MyEncryption(jsonStr);

                string strWorkPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ManagerFile.SettingDataDirectory);
                if (!Directory.Exists(strWorkPath))
                    Directory.CreateDirectory(strWorkPath);
                strWorkPath = Path.Combine(strWorkPath, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strWorkPath);
                ini.WriteString(ManagerFile.SecAppClient, ManagerFile.KeyBidSetting, jsonStr);
                // UpdateFile follows the write, as it does in GetRCookiesConfig.
                ini.UpdateFile();
            }
            catch (Exception ex)
            {
                // A failed save is only logged. The finally block below still applies the new
                // network options for the current run.
                BidShenmaLog.BidShenma.Print.Error("设置程序配置出错", ex);
            }
            finally
            {
                //设置网络选项
                if (HttpRequestConfig.IsProxyOpen != settingItem.IsProxyOpen)
                {
                    // Applies the in-memory item whether or not the save succeeded. The same
                    // security-protocol call as in GetAppSetting follows.
                    HttpRequestConfig.IsProxyOpen = settingItem.IsProxyOpen;
                }
                ////设置具体协议
                HttpRequestBase.SetSecurityProtocol((Pro.Common.HttpRequest.Enum.ESecurityProtocolType)settingItem.SecurityProtocolType, false);
            }
        }

        #region 历史搜索
        //历史搜索总数
        static int _m_historycount = 10;
        /// <summary>
        /// 历史搜索总数
        /// </summary>
        public static int MaxHistory { get => _m_historycount; set => _m_historycount = value; }

        /// <summary>
        /// 设置历史记录(覆盖式)
        /// </summary>
        public static void SetHistorySearch(string aUnique, List<string> historysearch)
        {
            // Replaces the whole list for this identifier. The section is SecAppHistory and the
            // key is the identifier itself, in the application-level settings file.
            try
            {
                string jsonStr = MyJson.SerializeObject(historysearch);
                jsonStr = MyEncryptor.Local.MyEncryption(jsonStr);

                string strSettingDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ManagerFile.SettingDataDirectory);
                if (!Directory.Exists(strSettingDir))
                    Directory.CreateDirectory(strSettingDir);
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                ini.WriteString(ManagerFile.SecAppHistory, aUnique, jsonStr);
            }
            catch
            {
                // The log message names the section and key but not the exception.
                BidShenmaLog.Common.Print.Error($"设置{ManagerFile.SecAppHistory}下的\"{aUnique}\"出错");
            }
        }

        /// <summary>
        /// 获取该标识下的历史记录
        /// </summary>
        /// <param name="aUnique">标识</param>
        public static List<string> GetHistorySearch(string aUnique)
        {
            // Returns an empty list when the directory is missing, the key is empty, decryption
            // yields nothing or an exception occurs.
            try
            {
                List<string> result = new List<string>();
                string strSettingDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ManagerFile.SettingDataDirectory);
                if (!Directory.Exists(strSettingDir))
                    return result;
                strSettingDir = Path.Combine(strSettingDir, ManagerFile.AppSettingFileName);
                var ini = new Pro.Common.FileHelper.IniFileHelper(strSettingDir);
                string strResult = ini.ReadString(ManagerFile.SecAppHistory, aUnique, string.Empty);
                if (string.IsNullOrEmpty(strResult))
                    return result;
                strResult = MyEncryptor.Local.MyDecryption(strResult);
                if (string.IsNullOrEmpty(strResult))
                    return result;
                // The parsed list is returned directly. AppendHistorySearch and DelHistorySearch
                // therefore check it for null.
                return MyJson.Deserialize<List<string>>(strResult);
            }
            catch
            {
                BidShenmaLog.Common.Print.Error($"获取{ManagerFile.SecAppHistory}下的\"{aUnique}\"出错");
                return new List<string>();
            }
        }

        /// <summary>
        /// 追加历史记录(尾部追加)
        /// </summary>
        public static List<string> AppendHistorySearch(string aUnique, List<string> historysearch)
        {
            // Merges new entries into the stored history and saves the result. The passed-in list
            // is modified, because stored items are appended to it.
            try
            {
                //1.先获取当前值
                List<string> result = GetHistorySearch(aUnique);
                // Covers a parse that yielded null.
                if (result == null)
                    result = new List<string>();
                //2.追加到尾端
                historysearch.AddRange(result);
                //3.去重
                historysearch = historysearch.Distinct().ToList();
                //4.做总数限制
                if (historysearch.Count > _m_historycount)
                    historysearch = historysearch.GetRange(0, _m_historycount);
                // The caller's entries come first and the stored ones follow. Distinct keeps the
                // first occurrence, and the cut keeps the first MaxHistory items. For example,
                // stored [b,c,d] plus new [c] gives [c,b,c,d], then [c,b,d], and with a limit of
                // 2, [c,b].
                SetHistorySearch(aUnique, historysearch);
                // Returns the list exactly as saved, so callers can show it without reading the
                // file again.
                return historysearch;
            }
            catch
            {
                // On failure the caller gets an empty list, even though the stored history may be
                // unchanged.
                BidShenmaLog.Common.Print.Error($"设置{ManagerFile.SecAppHistory}下的\"{aUnique}\"出错");
                return new List<string>();
            }
        }

        /// <summary>
        /// 追加历史记录(尾部追加)
        /// </summary>
        public static List<string> AppendHistorySearch(string aUnique, string historysearch)
        {
            // Wraps a single search term so it follows the same merge, deduplication and limit
            // rules.
            var value = new List<string>() { historysearch };
            return AppendHistorySearch(aUnique, value);
        }

        /// <summary>
        /// 删除历史记录
        /// </summary>
        public static List<string> DelHistorySearch(string aUnique, List<string> historysearch)
        {
            // Removes the given entries from the stored history and saves what is left.
            try
            {
                //1.先获取当前值
                List<string> result = GetHistorySearch(aUnique);
                // When nothing is stored, the method returns without writing anything.
                if (result == null || result.Count <= 0)
                    return new List<string>();
                //2.做差集
                result = result.Except(historysearch).ToList();
                // Except is a set difference, so it also removes duplicates. For example, stored
                // [a,b,a,c] minus [b] gives [a,c].
                SetHistorySearch(aUnique, result);
                return result;
            }
            catch
            {
                // Errors from the merge or the save give an empty list, while the stored history
                // may still be intact.
                BidShenmaLog.Common.Print.Error($"设置{ManagerFile.SecAppHistory}下的\"{aUnique}\"出错");
                return new List<string>();
            }
        }

        /// <summary>
        /// 删除历史记录
        /// </summary>
        public static List<string> DelHistorySearch(string aUnique, string historysearch)
        {
            // Wraps a single term for the list overload.
            var value = new List<string>() { historysearch };
            return DelHistorySearch(aUnique, value);
        }

        /// <summary>
        /// 删除历史记录
        /// </summary>
        public static List<string> DelHistorySearch(string aUnique)
        {
            // Clears the history by storing a serialized empty list rather than deleting the key,
            // so GetHistorySearch then returns an empty list.
            SetHistorySearch(aUnique, new List<string>());
            return new List<string>();
        }
        #endregion
    }
}
