// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
public class ProtectedStrings
{
    public static string Get(int id) => id.ToString();
}
