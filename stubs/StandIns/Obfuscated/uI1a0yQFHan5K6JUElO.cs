// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace TBO2CNQcJ1fTlmLpFWX
{
    public class uI1a0yQFHan5K6JUElO
    {
        public static string ugwVA7rvPl(int id) => id.ToString();
    }

    public class XiaoluEncoding
    {
        public static string GetString(int id) => id.ToString();
    }
}

namespace Pro.BidShenma.UMsj0t7MbIAnsByue1B
{
    public class uI1a0yQFHan5K6JUElO
    {
        public static string ugwVA7rvPl(int id) => id.ToString();
    }
}
