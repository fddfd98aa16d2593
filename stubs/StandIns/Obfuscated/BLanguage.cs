// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace Pro.Bll.Shenma
{
    /// <summary>
    /// The messages of the Shenma keyword batch import (BKeyWord), one property per entry.
    /// </summary>
    public static class BLanguage
    {
        public static string getString_179756 => "179756";
        public static string getString_179816 => "179816";
        public static string getString_179838 => "179838";
        public static string getString_179858 => "179858";
        public static string getString_179882 => "179882";
        public static string getString_179896 => "179896";
        public static string getString_179954 => "179954";
        public static string getString_179978 => "179978";
    }
}
