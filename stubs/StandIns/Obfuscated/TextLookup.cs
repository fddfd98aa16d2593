// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace qRZhsY4FxLRkEe5KaX
{
    public class TextLookup
    {
        public static string Lun66qF14M(int id) => id.ToString();
    }
}
