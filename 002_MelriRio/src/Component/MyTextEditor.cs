using ICSharpCode.AvalonEdit;

namespace MelriRio.Component
{
    /// <summary>
    /// The library's multi-line editor: a TextEditor whose Document gives the text line by line.
    /// </summary>
    public class MyTextEditor : TextEditor
    {
    }
}
