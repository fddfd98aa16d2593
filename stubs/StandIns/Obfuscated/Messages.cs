// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace IMHbNLJ4QR1sjNQZfe
{
    public class Messages
    {
        public static string ygfESYh38R(int id) => id.ToString();
    }
}
