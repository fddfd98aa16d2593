// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace ResourceStrings
{
    public class LookupStrings
    {
        public static string GetString(int id) => id.ToString();
    }
}
