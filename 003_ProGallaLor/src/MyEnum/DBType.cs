/*
 * Names the databases a connection can be asked for. Values are implicit and sequential: None is 0
 * and the default, ProConfig is 1, and inserting or reordering any member renumbers every member
 * after it.
 */
using Pro.Common.Attributes;

namespace Pro.Bidding.SQLite
{
    public enum DBType
    {
        None,
        ProConfig,
        Baidu,
        Sogou,
        Soso,
        Google,
        Bing,
        Yahoo,
        FaceBook,
        PengYou,
        ADSense,
        ADMob,
        QH360,
        Shenma,
        BiddingBaidu,
        BiddingQH360,
        BiddingSogou,
        BiddingShenma,
        Tools,
        Bidding,
        ConfigBaidu,
        ConfigQH360,
        ConfigSogou,
        QH360Report,
        QH360ReportFile,
        QH360ReportAccount,
        Physical,

        // The databases the bidding parts open.
        API, Account, AccountDB, AccountId, BID_REPORT, BaiduArea, Bid, BidDB, BidFlowTemp, BidKeywordRules,
        /// <summary>
        /// Names that differ only by case, such as Sqlite and SQLite or proConfig and ProConfig,
        /// are distinct members with distinct values, not aliases.
        /// </summary>
        BidQH360, BidRule, BidSogou, BidTask, BidTaskRecord, Bid_Accountadd, Bid投标, Camps, Cloud,
        ConfigDatabase, DB_SMALLINT, DirSys, FileTemp, JobsDatebase, KT_KEYWRODPLAN, KUGOU_PASSENGER, Keyword,
        KeywordStrategyLogDayConvReportDB, MBidSougouAccountDB, MK, Media, MoreIndexBidRankDB, Mysql,
        NewReport, OBS, PC, Plan, Pro, Profile, RemoteServer, Report, ReportDB, SQLite, SogouClientSQLite,
        SoulType, Sqlite, SqliteDB, System, TRAFFIC_KEYWORD_DAY_REPORT, Table, TaskDB, TaskRecordIndex,
        TeamDatas, Unit, User, UserData, UserId, WDWSXAPR, proConfig, public_user, sogou, 小鹿城市主域, 提单中心, 搜狗,
        日志账号, 用户表
    }
}
