namespace MelriRio.Data
{
    /// <summary>
    /// The change a row carries until it is uploaded. The callers name the states in two ways.
    /// </summary>
    public enum TagType
    {
        None,
        Add,
        Update,
        Delete,

        Normal = None,
        New = Add,
        Modify = Update
    }

    /// <summary>
    /// The error cell of a grid row: a level (0 no error, above 0 an error icon shows) and the
    /// message given as its tool tip.
    /// </summary>
    public class ErrorImageCell
    {
        public ErrorImageCell(int level, string message)
        {
            Level = level;
            Message = message;
        }

        public int Level { get; private set; }

        public string Message { get; private set; }

        public override string ToString()
        {
            return Level > 0 ? Message : string.Empty;
        }
    }

    /// <summary>
    /// The mark cell of a grid row: its pending change and the text that names it.
    /// </summary>
    public class TagImageCell
    {
        public TagImageCell(TagType type, string text)
        {
            Type = type;
            Text = text;
        }

        public TagType Type { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Type == TagType.None ? string.Empty : Text;
        }
    }
}
