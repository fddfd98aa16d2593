// Stand-in for the maker's in-app advert/notice SDK (Jwsem.AdSDK): advert records, notices and statistics. No advert is
// served here; notices and statistics are only kept in this process.
using System;
using System.Collections.Generic;
using Jwsem.AdSDK.Model.Response;
using Jwsem.AdSDK.MyEnum;
using Newtonsoft.Json;

namespace Jwsem.AdSDK.MyEnum
{
    public enum EActionResult { Show, Error, 跳转到客户端, 跳转到Url }

    public enum EAction { None = 0, 远程跳转 = 2 }

    public enum ENotifyPosition { RightBottom, BottomRight = RightBottom }

    public enum ENotifyIcon { Info, Warning }

    public enum EStatsType { NormalLogin }
}

namespace Jwsem.AdSDK.Model
{
    /// <summary>What the program did with an advert.</summary>
    public class AdActionResult
    {
        public EActionResult ActionType { get; set; }
        public bool Result { get; set; }
    }
}

namespace Jwsem.AdSDK.Model.Response
{
    /// <summary>Where and how an advert is placed.</summary>
    public class Res_Ad_Conf
    {
        public string id { get; set; }
    }

    /// <summary>One advert; adInfo holds its payload as JSON.</summary>
    public class Res_Ad_Get
    {
        public int action { get; set; }
        public string tplid { get; set; }
        public string mediaId { get; set; }
        public string adInfo { get; set; }
    }
}

namespace Jwsem.AdSDK.Model.Notification
{
    public class NotifyData
    {
        public string MenuTitle { get; set; }
        public string ContentTitle { get; set; }
        public string ContentText { get; set; }
        public ENotifyPosition Position { get; set; }
        public ENotifyIcon ContentNotifyIcon { get; set; }
        public int CloseInterval { get; set; }
    }

    /// <summary>Desktop notices; kept in this process (the newest last).</summary>
    public static class NotifyManager
    {
        private static readonly List<NotifyData> Shown = new List<NotifyData>();

        public static void ShowNotification(NotifyData data)
        {
            if (data == null) return;
            lock (Shown) Shown.Add(data);
        }
    }
}

namespace Jwsem.AdSDK
{
    /// <summary>The payload of an advert that opens the editor.</summary>
    public class XiaoluAdResult
    {
        public class HuatiData
        {
            public string tplid { get; set; }
            public string pcDomain { get; set; }
            public long accId { get; set; }
        }

        public List<HuatiData> huatidata { get; set; } = new List<HuatiData>();
        public string userName { get; set; }
        public string username { get; set; }
        public string shopName { get; set; }
        public string sessionId { get; set; }
        public string paydeptid { get; set; }
    }

    public static class AdInfoExtensions
    {
        public static XiaoluAdResult ToXiaoluAdResult(this string adInfo) =>
            string.IsNullOrEmpty(adInfo) ? new XiaoluAdResult() : JsonConvert.DeserializeObject<XiaoluAdResult>(adInfo) ?? new XiaoluAdResult();
    }

    /// <summary>Advert statistics; kept in this process.</summary>
    public static class AdOperate
    {
        private static readonly List<Tuple<Res_Ad_Conf, Res_Ad_Get, EStatsType>> Stated = new List<Tuple<Res_Ad_Conf, Res_Ad_Get, EStatsType>>();

        public static void Stats(Res_Ad_Conf conf, Res_Ad_Get ad, EStatsType type)
        {
            lock (Stated) Stated.Add(Tuple.Create(conf, ad, type));
        }
    }
}
