using Pro.Common;

namespace Pro.Model.Enum
{
    /// <summary>
    /// The Baidu codes the desktop program keeps for its items.
    /// </summary>
    public class BaiduEnum
    {
        /// <summary>
        /// Whether a field's local value is left as it is or has been put to the platform.
        /// </summary>
        public enum ColumnState
        {
            NoSet, SUCCESS,
            None = NoSet
        }

        /// <summary>
        /// A keyword's match type; exact, phrase and broad carry Baidu's codes 1, 2 and 3.
        /// </summary>
        public enum MatchType
        {
            [AttachBinderData("标准匹配")] Standard = 0,
            [AttachBinderData("精确匹配")] Exact = 1,
            [AttachBinderData("短语匹配")] Phrase = 2,
            [AttachBinderData("广泛匹配")] Broad = 3,
            [AttachBinderData("短语-精确包含")] PhraseOnly = 4
        }
    }
}
