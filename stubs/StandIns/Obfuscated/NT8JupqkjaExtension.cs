// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
public static class NT8JupqkjaExtension
{
    public static string NT8Jupqkja(this byte[] data, int id) => id.ToString();
}
