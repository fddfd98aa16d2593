// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace StringLookup
{
    public class StringTable
    {
        public static string XYTDaPH3YJ(int id) => id.ToString();
    }
}
