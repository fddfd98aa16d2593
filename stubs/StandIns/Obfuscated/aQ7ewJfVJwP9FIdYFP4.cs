// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace UviufKfIVUDBEXZEFXN
{
    public class aQ7ewJfVJwP9FIdYFP4
    {
        public static string Q3Wbw6D1Se(int id) => id.ToString();
    }
}
