// Part of the compile-time stand-in for the AvalonEdit editor control (see README): the completion
// window and its list.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    public interface ICompletionData
    {
        ImageSource Image { get; }
        string Text { get; }
        object Content { get; }
        object Description { get; }
        double Priority { get; }
        void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs);
    }

    public class CompletionList
    {
        public CompletionList()
        {
            CompletionData = new List<ICompletionData>();
        }

        internal event EventHandler InsertionRequested;

        public IList<ICompletionData> CompletionData { get; private set; }
        public ICompletionData SelectedItem { get; set; }

        public void RequestInsertion(EventArgs e)
        {
            InsertionRequested?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Completes the selected item over the text from StartOffset to EndOffset, then closes.
    /// </summary>
    public class CompletionWindow : Window
    {
        private readonly TextArea _textArea;

        /// <summary>
        /// StartOffset and EndOffset start at 0 here. AvalonEdit's window sets both to the caret
        /// offset when it is made, so here the caller has to set them.
        /// </summary>
        public CompletionWindow(TextArea textArea)
        {
            _textArea = textArea;
            CompletionList = new CompletionList();
            CompletionList.InsertionRequested += (sender, e) =>
            {
                if (CompletionList.SelectedItem != null)
                {
                    CompletionList.SelectedItem.Complete(_textArea, new TextSegment { StartOffset = StartOffset, Length = EndOffset - StartOffset }, e);
                }

                Close();
            };
        }

        public CompletionList CompletionList { get; private set; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
    }
}
