// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace FJk9sHegPhCKGPCEC5
{
    public class JiZGowReSs1mqkixJW
    {
        public static string qJ5MUveioI(int id) => id.ToString();
    }
}
