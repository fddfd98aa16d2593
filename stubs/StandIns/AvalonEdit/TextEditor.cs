// Stand-in for AvalonEdit (ICSharpCode.AvalonEdit): the text editor as a plain WPF text box whose document gives its lines.
using System.Collections.Generic;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : TextBox
    {
        public TextEditor()
        {
            AcceptsReturn = true;
            Document = new TextDocument(this);
            TextArea = new TextArea(Document);
            base.TextChanged += (s, e) => { var handler = TextChanged; if (handler != null) handler(this, e); };
        }

        /// <summary>Raised when the text changes (AvalonEdit's plain event, not the text box's routed one).</summary>
        public new event System.EventHandler TextChanged;

        public TextDocument Document { get; }

        public TextArea TextArea { get; }
    }
}

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea
    {
        public TextArea(TextDocument document)
        {
            Document = document;
        }

        public TextDocument Document { get; }
    }
}

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>One line of the document: where it starts and how long it is, line break excluded.</summary>
    public class DocumentLine
    {
        public int LineNumber { get; internal set; }
        public int Offset { get; internal set; }
        public int Length { get; internal set; }
    }

    /// <summary>The editor's text, seen as lines.</summary>
    public class TextDocument
    {
        private readonly TextBox _owner;

        public TextDocument(TextBox owner)
        {
            _owner = owner;
        }

        public string Text => _owner.Text ?? string.Empty;

        public IList<DocumentLine> Lines
        {
            get
            {
                var text = Text;
                var lines = new List<DocumentLine>();
                int start = 0;
                for (int i = 0; i <= text.Length; i++)
                {
                    if (i < text.Length && text[i] != '\r' && text[i] != '\n') continue;
                    lines.Add(new DocumentLine { LineNumber = lines.Count + 1, Offset = start, Length = i - start });
                    if (i < text.Length - 1 && text[i] == '\r' && text[i + 1] == '\n') i++;
                    start = i + 1;
                }
                return lines;
            }
        }

        public string GetText(int offset, int length) => Text.Substring(offset, length);
    }
}
