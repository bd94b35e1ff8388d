// Part of the compile-time stand-in for the AvalonEdit editor control (see README); on Windows the
// projects take the real AvalonEdit package instead.
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// The editor control: a text area over one document.
    /// </summary>
    public class TextEditor : Control
    {
        public TextEditor()
        {
            TextArea = new TextArea();
            TextArea.Document.Changed += (sender, e) => TextChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TextChanged;

        public TextArea TextArea { get; private set; }

        public string Text
        {
            get { return TextArea.Document.Text; }
            set { TextArea.Document.Text = value; }
        }

        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        public bool IsReadOnly { get; set; }

        public int CaretOffset
        {
            get { return TextArea.Caret.Offset; }
            set { TextArea.Caret.Offset = value; }
        }

        public void Undo()
        {
            TextArea.Document.Undo();
        }

        public void Redo()
        {
            TextArea.Document.Redo();
        }
    }
}
