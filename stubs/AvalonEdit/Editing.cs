// Part of the compile-time stand-in for the AvalonEdit editor control (see README): the text area,
// its caret, selection and margins.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea
    {
        public TextArea()
        {
            Document = new TextDocument();
            Caret = new Caret(Document);
            LeftMargins = new ObservableCollection<UIElement>();
        }

        public TextDocument Document { get; private set; }
        public Caret Caret { get; private set; }
        public ObservableCollection<UIElement> LeftMargins { get; private set; }
        public Selection Selection { get; set; }
    }

    /// <summary>
    /// The caret's offset in the document, also read and set as a 1-based line and column.
    /// </summary>
    public class Caret
    {
        private readonly TextDocument _document;
        private int _offset;

        internal Caret(TextDocument document)
        {
            _document = document;
        }

        public event EventHandler PositionChanged;

        public int Offset
        {
            get { return _offset; }
            set
            {
                _offset = Math.Max(0, Math.Min(value, _document.Text.Length));
                PositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int Line
        {
            // Only '\n' ends a line here. AvalonEdit also treats a lone '\r' as a line break.
            get { return _document.Text.Substring(0, _offset).Split('\n').Length; }
            set { Offset = GetOffset(value, Column); }
        }

        public int Column
        {
            get { return _offset - LineStart(_offset) + 1; }
            set { Offset = GetOffset(Line, value); }
        }

        /// <summary>
        /// Scrolling is the view's work; this stand-in has no view.
        /// </summary>
        public void BringCaretToView()
        {
        }

        private int LineStart(int offset)
        {
            return offset == 0 ? 0 : _document.Text.LastIndexOf('\n', offset - 1) + 1;
        }

        private int GetOffset(int line, int column)
        {
            int start = 0;
            for (int i = 1; i < line && start < _document.Text.Length; i++)
            {
                int next = _document.Text.IndexOf('\n', start);
                start = next < 0 ? _document.Text.Length : next + 1;
            }

            return start + column - 1;
        }
    }

    public abstract class Selection
    {
    }

    public class SimpleSelection : Selection
    {
        public SimpleSelection(int startOffset, int endOffset)
        {
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; private set; }
        public int EndOffset { get; private set; }
    }

    /// <summary>
    /// This margin draws nothing, unlike AvalonEdit's, which renders the line numbers beside the
    /// text.
    /// </summary>
    public class LineNumberMargin : FrameworkElement
    {
    }
}
