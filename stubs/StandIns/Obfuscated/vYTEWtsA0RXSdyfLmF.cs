// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace my4tuK3CrFVwOAEUJE
{
    public class vYTEWtsA0RXSdyfLmF
    {
        public static string MZwbGYyWtU(int id) => id.ToString();
    }
}
