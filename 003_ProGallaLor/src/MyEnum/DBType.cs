using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// Names which database a connection key points to; order sets the numeric values, so add only
    /// at the end.
    /// </summary>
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
        Physical
    }
}
