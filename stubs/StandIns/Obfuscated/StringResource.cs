// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// The SQL texts of the Shenma bid folder table (DBidFolder), looked up by number.
    /// </summary>
    public static class StringResource
    {
        public static string GetText(int id) => id.ToString();
    }
}
