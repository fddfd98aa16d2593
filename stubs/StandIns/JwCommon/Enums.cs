// Stand-in for the maker's common library (Jw.Common): the product and platform codes every SDK of the maker shares.
namespace Jw.Common
{
    /// <summary>Products of the maker's platform.</summary>
    public enum EProduct
    {
        None = 0,
        BidQH360 = 101,
        BidQH360Manager = 101,
        QH360Bid = 101,
        BidShenma = 102,
        SogouBidding = 103,
        SougouBidding = 103,
        PsouthKeywordTool = 104,
        ExclusiveNumberAccount = 105,
        DWClientV3_NoAd = 106,
        ShuiLianHuiChuan = 107,
        B247Pro = 108,
        宝拓蜂 = 109,
        竞价神码 = 110,
        Solnovik = 111,
        招标余额包 = 112,
        shenma = 102,
        ShenMaBid = 102,
        sougou = 103,
        SoGouBid = 103,
        baidu = 113,
        guimiApp = 114,
        DianBid = 115,
        diangjing = 115,
        Automatic = 116,
        投标编制包 = 117,
        其他 = 118,
        公开招标 = 119,
        EditorBid = 120,
        EditorBidQH360 = 121,
        BiddingGod = 122,
    }

    /// <summary>Ad platforms (and client platforms) the service keeps accounts for.</summary>
    public enum EPlatform
    {
        None = 0,
        baidu = 1,
        BaiduSem = 1,
        百度推广 = 1,
        Q360 = 2,
        QH360 = 2,
        Sogou = 3,
        Sougou = 3,
        Sogou_PC = 3,
        SM = 8,
        Shenma = 8,
        ESEM = 9,
        Huichuan = 10,
        HuiChuan = 10,
        shuichuan = 10,
        PC = 20,
        Win7 = 21,
        NumberAccount = 22,
        Ad_Xiaomi = 23,
        BIDCUBE = 24,
        HuaXiaoMi = 25,
        XIAO_HONG_SHU = 26,
    }

    /// <summary>Ad platform codes as the bidding products number them.</summary>
    public enum EBidType { baidu = 1, qh360 = 2, sogou = 3, shenma = 8 }

    /// <summary>Product codes the client shell names.</summary>
    public enum EProductCode { Helper = 1 }
}
