// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
public class Hook
{
    public static readonly StringsTable Strings = new StringsTable();

    public class StringsTable
    {
        public string this[int id] => id.ToString();
    }
}
