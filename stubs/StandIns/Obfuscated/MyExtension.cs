// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
public static class MyExtension
{
    public static string LogSyntax(int id) => id.ToString();
}
