// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace Pro.BidSogou.Model.BidData
{
    public class DbConstString
    {
        public static string rbQfNC4muu(int id) => id.ToString();
    }
}
