// Stand-in for the maker's sign-in/user service client (Jwsem.MainSDK.V2.MyModels): the request and answer records its callers fill and read.
using System;
using System.Collections.Generic;
using Jw.Common;
using Jwsem.MainSDK.V2.MyEnums;

namespace Jwsem.MainSDK.V2.MyModels.User
{
    /// <summary>The signed-in user as the client caches it.</summary>
    public class MUserCache
    {
        public long Uid { get; set; }
        public long UMid { get; set; }
        public long Gid { get; set; }
        public long Id { get => Uid; set => Uid = value; }
        public string UName { get; set; }
        public string AgName { get; set; }
        public string Mobile { get; set; }
        public UserRole Role { get; set; }
        public List<MUserCacheItem> Users { get; set; }
        /// <summary>Whether the user has paid for the product: the stand-in never says so.</summary>
        public bool Ispay { get; set; }
        public Dictionary<EPlatform, int> PerAccTotal { get; set; } = new Dictionary<EPlatform, int>();

        public int GetPerAccTotalCountByPT(EPlatform platform) =>
            PerAccTotal != null && PerAccTotal.TryGetValue(platform, out var n) ? n : 0;
    }

    /// <summary>One organisation (identity) the user may switch to.</summary>
    public class MUserCacheItem
    {
        public long Uid { get; set; }
        public long Agid { get; set; }
        public string AgName { get; set; }
        public long Gid { get; set; }
        public UserRole Role { get; set; }
        public EGroupVStatus VStatus { get; set; }
    }

    /// <summary>Per-platform settings of an ad account kept by the service.</summary>
    public class AccPlatData
    {
        public int IsCloud { get; set; }
    }

    /// <summary>An ad account the service keeps for the user.</summary>
    public class ResAccList
    {
        public long Id { get; set; }
        public long Aid { get; set; }
        /// <summary>The account id under the name older callers use (= Aid).</summary>
        public long AccID { get => Aid; set => Aid = value; }
        public string AName { get; set; }
        public string LName { get; set; }
        public string LPwd { get; set; }
        public string AppKey { get; set; }
        public string AToken { get; set; }
        public AccRole ARole { get; set; }
        public AccPerType PType { get; set; }
        public EProduct Proid { get; set; }
        public EPlatform Plat { get; set; }
        public long ParId { get; set; }
        public string ParName { get; set; }
        public DateTime BDate { get; set; }
        public DateTime EDate { get; set; }
        public string ANote { get; set; }
        public int Status { get; set; }
        public string TokenOpenId { get; set; }
        public AccPlatData BaiduData { get; set; }
        public AccPlatData QH360Data { get; set; }
        public AccPlatData ShenmaData { get; set; }
        public AccPlatData SogouData { get; set; }
        public AccPlatData TencentData { get; set; }
        public AccPlatData WeixinData { get; set; }
    }

    public class AccAdd
    {
        public long Aid { get; set; }
        public string AName { get; set; }
        public string LName { get; set; }
        public string LPwd { get; set; }
        public string AccessToken { get; set; }
        public EPlatform Plat { get; set; }
        public EProduct Proid { get; set; }
    }

    public class AccAdds
    {
        public string ParName { get; set; }
        public string ParPwd { get; set; }
        public EPlatform Plat { get; set; }
        public EProduct Proid { get; set; }
        public List<AccAdd> Accs { get; set; }
    }

    public class AccDelete
    {
        public List<long> Accids { get; set; }
        public EPlatform Plat { get; set; }
        public EProduct Proid { get; set; }
    }

    public class AccList
    {
        public List<EPlatform> Plats { get; set; }
        public List<EProduct> Proids { get; set; }
    }

    public class ResAccAdds
    {
        public long Parid { get; set; }
        public string ParName { get; set; }
        public List<ResAccList> Accs { get; set; }
    }

    /// <summary>A request for a trial licence of a product.</summary>
    public class MUserTrialReq
    {
        public EProduct ProductId { get; set; }
        public EProduct SourceProductId { get; set; }
        public string Tel { get; set; }
        public long UserId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>User information; the per-platform account quota is kept per platform.</summary>
    public class Info
    {
        public long Id { get; set; }
        public string UName { get; set; }
        public string Mobile { get; set; }
        public Dictionary<EPlatform, int> PerAccTotal { get; set; } = new Dictionary<EPlatform, int>();

        public int GetPerAccTotalCountByPT(EPlatform platform) =>
            PerAccTotal != null && PerAccTotal.TryGetValue(platform, out var n) ? n : 0;
    }

    public class PlatAgentEditPwd
    {
        public long Aid { get; set; }
        public string Pwd { get; set; }
    }

    public class SendSms
    {
        public string Mob { get; set; }
        public int ST { get; set; }
    }

    public class GetPers
    {
        public EProduct[] Proids { get; set; }
    }

    /// <summary>A product permission (licence) of the user.</summary>
    public class ResPers
    {
        public long PerId { get; set; }
        public string PerName { get; set; }
        public int PerType { get; set; }
        public EProduct ProId { get; set; }
        public string ProName { get; set; }
        public int UType { get; set; }
        public DateTime BDate { get; set; }
        public DateTime CDate { get; set; }
        public DateTime EDate { get; set; }
        public object Details { get; set; }
    }

    /// <summary>A note that a product used an account (the service counts it against the licence).</summary>
    public class RecordUsing
    {
        public int Plat { get; set; }
        public EProduct Proid { get; set; }
        public long Accid { get; set; }
    }

    public class Weixin_WarnNotice
    {
        public long uid { get; set; }
        public string tt { get; set; }
        public string nm { get; set; }
        public string dt { get; set; }
        public string ds { get; set; }
        public EPlatform pt { get; set; }
        public long aid { get; set; }
        public string bs { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.Acc
{
    public class GetTokenSM
    {
        public string ak { get; set; }
        public long accid { get; set; }
        public long userid { get; set; }
    }

    public class AccTokenSM
    {
        public string ak { get; set; }
        public string at { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.Soft
{
    public class About
    {
        public EProduct proid { get; set; }
    }

    public class AboutData
    {
        public string Title { get; set; }
        public string Content { get; set; }
        /// <summary>The contact group's name (e.g. a QQ group).</summary>
        public string gname { get; set; }
        /// <summary>The group's links.</summary>
        public System.Collections.Generic.List<AboutLink> list { get; set; }
    }

    public class AboutLink
    {
        public string link { get; set; }
    }

    public class Soft_Config
    {
        public string vc { get; set; }
        public string vclg { get; set; }
        public string vcl { get; set; }
        public string vd { get; set; }
        public string vt { get; set; }
        public string vm { get; set; }
        public string iu { get; set; }
        public string uu { get; set; }
        public string uup { get; set; }
        public string su { get; set; }
        public string ifmd5 { get; set; }
        public string ufmd5 { get; set; }
        public string ufpmd5 { get; set; }
    }

    public class CurrentTime
    {
        public DateTime ct { get; set; }
    }

    public class SoftAppSetWl { }

    public class ResSoftWolong { }

    public class AppSGReq
    {
        public string Rule { get; set; }
        public string RuleOut { get; set; }
    }

    public class AppSGRsp
    {
        public string T { get; set; }
        public string K { get; set; }
    }

    public class getWeixinCodeLinkReq
    {
        public long uid { get; set; }
        public EProduct pid { get; set; }
        public string mid { get; set; }
        public string fid { get; set; }
        public string cid { get; set; }
        public string osid { get; set; }
        public string sv { get; set; }
    }

    public class getWeixinCodeLinkRsp
    {
        public string url { get; set; }
    }

    public class QHRegionIPDataReq
    {
        public string vs { get; set; }
    }

    public class QHRegionIPData
    {
        public string vs { get; set; }
        public Dictionary<string, string> rd { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.Per
{
    public class AccPerList
    {
        public long Plat { get; set; }
        public long ProId { get; set; }
    }

    /// <summary>An account permission (paid or trial seat) of a product.</summary>
    public class AccPerItem
    {
        public long Id { get; set; }
        public long Uid { get; set; }
        public int Platform { get; set; }
        public long ProId { get; set; }
        public string ProName { get; set; }
        public int PType { get; set; }
        public int PState { get; set; }
        public int CountCurrent { get; set; }
        public int CountTotal { get; set; }
        public DateTime BDate { get; set; }
        public DateTime EDate { get; set; }
    }

    public class UserPerActive
    {
        public int Proid { get; set; }
    }

    public class AccPerActive
    {
        public long Aid { get; set; }
        public EPlatform Plat { get; set; }
        public EProduct Proid { get; set; }
    }

    public class AccPerFee
    {
        public long Aid { get; set; }
        public EPlatform Plat { get; set; }
        public EProduct Proid { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.File
{
    /// <summary>One file the user keeps in the service's file store.</summary>
    public class FileSoftData_ItemRsp
    {
        public string fid { get; set; }
        public string dc { get; set; }
        public string fn { get; set; }
        public string url { get; set; }
        public EFileYunType ft { get; set; }
        public long fs { get; set; }
        /// <summary>When the file was stored.</summary>
        public DateTime cd { get; set; }
        /// <summary>When the file was last changed.</summary>
        public DateTime cdd { get; set; }
    }

    public class FileSoftData_SetReq
    {
        public string fid { get; set; }
        public string dc { get; set; }
        public string fn { get; set; }
        public EFileYunType ft { get; set; }
    }

    public class FileSoftData_QueryReq
    {
        public EFileYunType ft { get; set; }
        public List<string> fids { get; set; }
    }

    public class FileSoftData_DelReq
    {
        public List<string> fids { get; set; }
        public EFileYunType ft { get; set; }
    }

    public class FileSoftDataDescriptEdit_Req
    {
        public string fid { get; set; }
        public string dc { get; set; }
    }

    public class FileSoftDataLength_Req
    {
        public EFileYunType ft { get; set; }
    }

    public class FileSoftDataLength_Rsp
    {
        public long ul { get; set; }
        public long tl { get; set; }
    }

    public class YunFileDownUrlRsp
    {
        public string fid { get; set; }
        public string url { get; set; }
        public DateTime cd { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.Search
{
    /// <summary>A page of search results.</summary>
    public class iSearchData<T>
    {
        public List<T> data { get; set; } = new List<T>();
        public int total { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.State
{
    public class QueueStatus
    {
        public string uniqueid { get; set; }
        public string removeid { get; set; }
    }

    public class ResQueueStatus
    {
        public int state { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.Track
{
    /// <summary>A usage event (click or show) of the program.</summary>
    public class SoftEvent
    {
        public string pid { get; set; }
        public string pnum { get; set; }
        public EventName en { get; set; }
        /// <summary>Event tag.</summary>
        public string et { get; set; }
        /// <summary>Event data.</summary>
        public string ed { get; set; }
    }
}

namespace Jwsem.MainSDK.V2.MyModels.DetailPermission
{
    /// <summary>Bidding rights that come with a product licence.</summary>
    public class PermissionBid
    {
        /// <summary>Thread count.</summary>
        public int TC { get; set; }
        /// <summary>Keyword advert count.</summary>
        public int KC { get; set; }
        /// <summary>Bidding channel count.</summary>
        public int BCC { get; set; }
        public bool IsS { get; set; }
        public bool IsA { get; set; }
        public bool IsP { get; set; }
        public bool IsM { get; set; }
        public bool IsDecode { get; set; }
        public bool IsNoRAd { get; set; }
        public bool IsNoTipAd { get; set; }
        public bool IsDisNotBid { get; set; }
        public bool IsFree { get; set; }
        public bool IsWebPayment { get; set; }
        /// <summary>Rights of the 360 bid client's functions (backups, folders, tags, rank query, timed restore ...).</summary>
        public bool CBF { get; set; }
        public bool CBFL { get; set; }
        public bool CBP { get; set; }
        public bool CCCB { get; set; }
        public bool CGU { get; set; }
        public bool CRK { get; set; }
        public bool CSTB { get; set; }
        public bool CTB { get; set; }
        public int SUAC { get; set; }
    }
}
