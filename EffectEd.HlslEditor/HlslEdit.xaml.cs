/*
 * Wraps an AvalonEdit TextEditor with a line-number margin, a forwarded text-change event and a
 * Ctrl+Space completion popup. On Loaded it adds the margin and hooks the editor's key and text
 * events, so none of these work before the control has loaded. When left Ctrl is held and Space is
 * pressed, CodeCompletionProvider is asked for settings at the caret, and ShowCompletionWindow
 * opens a popup over the identifier span it returns. SelectWordAt moves the caret to a row and
 * column and selects the identifier run starting there.
 */
namespace EffectEd.HlslEditor
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using ICSharpCode.AvalonEdit;
    using ICSharpCode.AvalonEdit.CodeCompletion;
    using ICSharpCode.AvalonEdit.Document;
    using ICSharpCode.AvalonEdit.Editing;
    using ICSharpCode.AvalonEdit.Highlighting;

    /// <summary>
    /// Code editor for Hlsl that supports syntax highlight, line numbers and code completion.
    /// </summary>
    public partial class HlslEdit
    {
        /// <summary>
        /// Set in PreviewKeyDown and cleared in PreviewKeyUp; only left Ctrl is tracked, so right
        /// Ctrl+Space does not open completion.
        /// </summary>
        private bool _ctrlDown;
        /// <summary>
        /// The open popup, or null once it has closed.
        /// </summary>
        private CompletionWindow _completionWindow;
        /// <summary>
        /// Raised with this control as sender whenever the inner editor's text changes, but only
        /// once the Loaded handler has hooked the editor.
        /// </summary>
        public EventHandler TextChanged;
        private bool _showLineNumbers;
        private LineNumberMargin lineNumberMargin;

        public HlslEdit()
        {
            this.InitializeComponent();
            // The margin comes from the XAML resources, so the same instance is added on load,
            // shown or hidden by ShowLineNumbers and exposed by LineNumberMargin.
            this.lineNumberMargin = (LineNumberMargin)this.Resources["lineNumberMargin"];
        }

        /// <summary>
        ///  When the control is loaded add the line number margin and attach event handlers.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.lineNumberMargin.Opacity = 0.3;

            this.textEditor.TextArea.LeftMargins.Add(this.lineNumberMargin);

            // Attach to text editors events.
            this.textEditor.PreviewKeyDown += this.textEditor_PreviewKeyDown;
            this.textEditor.PreviewKeyUp += this.textEditor_PreviewKeyUp;
            this.textEditor.TextChanged += this.TextEditorOnTextChanged;
        }

        private void TextEditorOnTextChanged(object sender, EventArgs e)
        {
            if (this.TextChanged != null)
            {
                this.TextChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Create and show the completion window.
        /// </summary>
        public void ShowCompletionWindow(CodeCompletionSettings settings)
        {
            // A null or empty list opens nothing; settings itself and its IdentifierSegment are
            // dereferenced, so they must not be null.
            if (settings.CompletionData == null || !settings.CompletionData.Any())
            {
                return;
            }

            this._completionWindow = new CompletionWindow(this.textEditor.TextArea);
            // The first entry is remembered so the popup opens with it preselected.
            ICompletionData selectedCompletion = null;
            foreach (var completion in settings.CompletionData)
            {
                if (selectedCompletion == null)
                {
                    selectedCompletion = completion;
                }

                this._completionWindow.CompletionList.CompletionData.Add(completion);
            }

            // The popup covers the partly typed identifier; a segment at offset 10 with length 3
            // gives 10 to 13, and that text is what an insertion replaces.
            this._completionWindow.StartOffset = settings.IdentifierSegment.Offset;
            this._completionWindow.EndOffset = settings.IdentifierSegment.EndOffset;

            if (selectedCompletion != null)
            {
                this._completionWindow.CompletionList.SelectedItem = selectedCompletion;
            }

            this._completionWindow.Show();
            // Clears the field on close so later key handling does not touch a closed window. An
            // older window that closes leaves the field to the newer one.
            this._completionWindow.Closed += (sender, args) =>
                {
                    if (this._completionWindow == sender)
                    {
                        this._completionWindow = null;
                    }
                };

            // Typing "(" or a space commits the selected entry first.
            this._completionWindow.PreviewTextInput += (sender, args) =>
                {
                    if (args.Text == "(" || args.Text == " ")
                    {
                        this._completionWindow.CompletionList.RequestInsertion(EventArgs.Empty);
                    }

                    // The last typed character decides: "(" or space is marked handled after
                    // committing, while a letter, digit or underscore such as "a" is left
                    // unhandled.
                    var c = args.Text[args.Text.Length - 1];
                    args.Handled = !char.IsLetterOrDigit(c) && (c != '_');
                };
        }

        /// <summary>
        /// Row and column set the caret's Line and Column. Only text from the caret forward is
        /// scanned, so a caret mid-word selects just the rest of that word.
        /// </summary>
        public void SelectWordAt(int row, int column)
        {
            // Empty or whitespace-only text leaves caret and selection unchanged.
            if (string.IsNullOrWhiteSpace(this.textEditor.Text))
            {
                return;
            }

            this.textEditor.TextArea.Caret.Line = row;
            this.textEditor.TextArea.Caret.Column = column;
            int offset = this.textEditor.TextArea.Caret.Offset;

            // Work out what WORD we're next to or within.
            var c = offset < this.textEditor.Text.Length ? this.textEditor.Text[offset] : ' ';
            int end = 1;

            // With "float4 x" and the caret at offset 0, the loop stops on the space with end at
            // 7.
            while (char.IsLetterOrDigit(c) || (c == '_'))
            {
                c = offset + end < this.textEditor.Text.Length ? this.textEditor.Text[offset + end] : ' ';
                end++;
            }

            // The loop overshoots by one, so end becomes 6 and "float4" is selected. On a
            // non-identifier character the loop never runs and Max keeps one character selected.
            end = Math.Max(1, end - 1);

            this.textEditor.TextArea.Selection = new SimpleSelection(offset, offset + end);
            // The caret is placed after the selection so it can be scrolled into view below.
            this.textEditor.TextArea.Caret.Offset = offset + end;

            this.textEditor.Focus();
            this.textEditor.TextArea.Caret.BringCaretToView();
        }

        private void textEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl)
            {
                this._ctrlDown = true;
            }

            // The provider receives the whole text and the caret offset. Marking the key handled
            // keeps the space out of the document.
            if (e.Key == Key.Space && this._ctrlDown && this.CodeCompletionProvider != null)
            {
                // Show code completion window.
                this.ShowCompletionWindow(this.CodeCompletionProvider.GetCompletion(this.textEditor.Text, this.textEditor.CaretOffset));
                e.Handled = true;
            }
        }

        private void textEditor_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl)
            {
                this._ctrlDown = false;
            }
        }

        public string Text
        {
            get { return this.textEditor.Text; }
            set { this.textEditor.Text = value; }
        }

        public IHighlightingDefinition SyntaxHighlighting
        {
            get { return this.textEditor.SyntaxHighlighting; }
            set { this.textEditor.SyntaxHighlighting = value; }
        }

        public ICodeCompletionProvider CodeCompletionProvider { get; set; }

        public TextEditor TextEditor
        {
            get { return this.textEditor; }
        }

        public LineNumberMargin LineNumberMargin
        {
            get { return this.lineNumberMargin; }
        }

        public TextArea TextArea
        {
            get { return this.textEditor.TextArea; }
        }

        /// <summary>
        /// The getter returns the last value set here and does not read the margin's actual
        /// visibility.
        /// </summary>
        public bool ShowLineNumbers
        {
            get
            {
                return this._showLineNumbers;
            }

            set
            {
                this._showLineNumbers = value;
                this.lineNumberMargin.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
