// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
public class StringPool
{
    public static string GetString(int id) => id.ToString();
}
