// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace DatabaseLogging
{
    public class StringTable
    {
        public static string sDsk0jiijS(int id) => id.ToString();
    }
}
