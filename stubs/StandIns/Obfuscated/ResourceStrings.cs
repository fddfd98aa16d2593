// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace Strings
{
    public class ResourceStrings
    {
        public static string e6M0VJo4So(int id) => id.ToString();
    }
}
