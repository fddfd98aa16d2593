// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace Au7sVJeSC1rUTDfr39
{
    public class rsDFPPhYywS5ZlBLD6
    {
        public static string xQhRsfQ1tG(int id) => id.ToString();
    }
}
