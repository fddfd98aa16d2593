// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
namespace StartupControl
{
    public class ResourceStrings
    {
        public static string lSfghEuWTu(int id) => id.ToString();
    }
}

namespace TaskMessaging
{
    public class ResourceStrings
    {
        public static string lSfghEuWTu(int id) => id.ToString();
    }
}
