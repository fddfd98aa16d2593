namespace Pro.Model.Enum
{
    /// <summary>
    /// Kind of batch text edit of the word editor.
    /// </summary>
    public enum WordEditType
    {
        Replace, Insert, Delete, DelText, URL, Url, UrlEditor, WordEditor
    }
}
