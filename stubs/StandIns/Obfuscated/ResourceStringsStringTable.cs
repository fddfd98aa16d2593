// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace ResourceStrings
{
    public class StringTable
    {
        public static string cGtGgej2Uo(int id) => id.ToString();

        public static string Get(int id) => id.ToString();

        public static string GetString(int id) => id.ToString();
    }
}
