/*
 * Completion entry for a function name that shows its text in the list. On commit it inserts the
 * name followed by an opening parenthesis, has no icon, and has a fixed priority of zero.
 */
using System;
using System.Windows.Media;

using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Document;

namespace EffectEd.CodeCompletion
{
    public class FunctionCompletionData : ICompletionData
    {
        public FunctionCompletionData(string text, string description)
        {
            this.Text = text;
            this.Description = description;
        }

        public string Name { get; set; }

        /// <summary>
        /// Replaces the typed segment, so "sat" with Text "saturate" becomes "saturate(".
        /// </summary>
        public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs)
        {
            textArea.Document.Replace(completionSegment, this.Text + "(");
        }

        public System.Windows.Media.ImageSource Image
        {
            get { return null; }
        }

        public string Text { get; private set; }

        public object Content
        {
            get { return this.Text; }
        }

        public object Description { get; private set; }

        public double Priority
        {
            get { return 0.0; }
        }
    }
}
