/*
 * Supplies one keyword and its description as an entry of the completion list. Choosing the entry
 * writes the keyword over the completion segment. The entry has no icon and a fixed priority of
 * zero.
 */
using System;
using System.Windows.Media;

using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Document;

namespace EffectEd.CodeCompletion
{
    public class KeywordCompletionData : ICompletionData
    {
        public KeywordCompletionData(string text, string description)
        {
            this.Text = text;
            this.Description = description;
        }

        /// <summary>
        /// Replaces the typed prefix with the keyword itself, with no parenthesis.
        /// </summary>
        public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs)
        {
            // Replacing the segment, rather than inserting at the caret, drops the prefix already
            // typed, so "tec" becomes "technique10" and is not written twice.
            textArea.Document.Replace(completionSegment, this.Text);
        }

        public ImageSource Image
        {
            get { return null; }
        }

        public string Text { get; private set; }

        public object Content
        {
            // The list shows the keyword text itself as the entry's content.
            get { return this.Text; }
        }

        public object Description { get; private set; }

        public double Priority
        {
            get { return 0.0; }
        }
    }
}
