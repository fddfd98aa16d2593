namespace Pro.BidShenma.Common
{
    /// <summary>
    /// Texts of the data layer's messages, looked up by key. No message table ships with the program, so a
    /// key stands for its own text (with any arguments filled in).
    /// </summary>
    public static class LanguageKit
    {
        public static string Format(string key, params object[] args)
        {
            if (args == null || args.Length == 0) return key;
            return string.Format(key, args);
        }
    }
}
