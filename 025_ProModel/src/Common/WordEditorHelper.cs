using Pro.Model.Enum;

namespace Pro.Model.Common
{
    /// <summary>
    /// One word edit of the chosen columns (T: a column enum) of items: what to do (EditType), the
    /// text to find (SourceValue) and the new text (TargetValue), how to match (ROpt), where to
    /// insert (Index), what a URL edit does (UOpt), and whether edited items are copied first
    /// (NeedCopy).
    /// </summary>
    public class WordEditorHelper<T>
    {
        public T[] Coloums { get; set; }
        public WordEditType EditType { get; set; }
        public string SourceValue { get; set; }
        public string TargetValue { get; set; }
        public RegexOpt ROpt { get; set; }
        public InsertIndex Index { get; set; }
        public bool NeedCopy { get; set; }
        public UrlOpt UOpt { get; set; }
    }
}
