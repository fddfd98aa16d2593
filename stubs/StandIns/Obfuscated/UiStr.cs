// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace Pro.BidShenma.Bll.BidReport
{
    /// <summary>
    /// The texts of the Shenma keyword report download (BKeywordDayReport), one property per entry.
    /// </summary>
    public static class UiStr
    {
        public static string _63800196 => "63800196";
    }
}
