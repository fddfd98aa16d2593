// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace StringResources
{
    public class StringTable
    {
        public static string F0bxDjJJlU(int id) => id.ToString();

        public static string vCqy3xTJ4d(int id) => id.ToString();

        public static string GetString(int id) => id.ToString();
    }
}
