// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace Strings
{
    public class StringLookup
    {
        public static string chTfrthsCn(int id) => id.ToString();
    }
}
