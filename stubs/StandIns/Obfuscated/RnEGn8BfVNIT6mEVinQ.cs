// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace ljevBJBQFFk5uKjcdAl
{
    public class RnEGn8BfVNIT6mEVinQ
    {
        public static string yXUQcPplBN(int id) => id.ToString();
    }
}
