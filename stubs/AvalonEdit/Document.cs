// Part of the compile-time stand-in for the AvalonEdit editor control (see README): the document
// and its segments.
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Document
{
    public interface ISegment
    {
        int Offset { get; }
        int Length { get; }
        int EndOffset { get; }
    }

    public class TextSegment : ISegment
    {
        public int StartOffset { get; set; }
        public int Length { get; set; }

        public int EndOffset
        {
            get { return StartOffset + Length; }
        }

        int ISegment.Offset
        {
            get { return StartOffset; }
        }
    }

    /// <summary>
    /// The text, with a history of its earlier versions for undo and redo.
    /// </summary>
    public class TextDocument
    {
        private readonly Stack<string> _undo = new Stack<string>();
        private readonly Stack<string> _redo = new Stack<string>();
        private string _text = string.Empty;

        public event EventHandler Changed;

        public string Text
        {
            get { return _text; }
            set
            {
                _undo.Push(_text);
                _redo.Clear();
                SetText(value);
            }
        }

        public void Replace(ISegment segment, string text)
        {
            Text = _text.Remove(segment.Offset, segment.Length).Insert(segment.Offset, text);
        }

        internal void Undo()
        {
            if (_undo.Count > 0)
            {
                _redo.Push(_text);
                SetText(_undo.Pop());
            }
        }

        internal void Redo()
        {
            if (_redo.Count > 0)
            {
                _undo.Push(_text);
                SetText(_redo.Pop());
            }
        }

        private void SetText(string text)
        {
            // A null text becomes empty here. AvalonEdit's Text setter throws
            // ArgumentNullException instead.
            _text = text ?? string.Empty;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
