// Stand-in for the 360 bid client's text resources (EStringResource, lg), which are not in the repo: each text reads as its key.
using System.Collections.Generic;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// The 360 bid client's texts, by key. No text table ships with the program, so each text is its own key.
    /// </summary>
    public static class EStringResource
    {
        public static class Language
        {
            public static string StrExEditorKeywordRetentionteFailed => nameof(StrExEditorKeywordRetentionteFailed);
            public static string StrExEditorKeywordRetentionSelectedEmpty2 => nameof(StrExEditorKeywordRetentionSelectedEmpty2);
            public static string StrExEditorKeywordRetentionFailed => nameof(StrExEditorKeywordRetentionFailed);
        }
    }

    /// <summary>
    /// The client's language table (lg.dao["key"]). No table ships with the program: a key without a text reads as the key.
    /// </summary>
    public static class lg
    {
        public static LanguageTable dao { get; } = new LanguageTable();

        public class LanguageTable
        {
            private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

            public string this[string key]
            {
                get
                {
                    string text;
                    return key != null && texts.TryGetValue(key, out text) ? text : key;
                }
            }
        }
    }
}
