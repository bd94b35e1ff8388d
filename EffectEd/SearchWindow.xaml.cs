/*
 * Finds the next case-insensitive match of the typed text in the editor assigned to Editor. The
 * search starts at the caret, selects the match and puts the caret at its end, so repeated
 * searches move forward; Enter in the text box does the same as the button.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Editing;
using EffectEd.HlslEditor;

namespace EffectEd
{
    /// <summary>
    /// Interaction logic for SearchWindow.xaml
    /// </summary>
    public partial class SearchWindow : Window
    {
        public HlslEdit Editor { get; set; }

        public SearchWindow()
        {
            InitializeComponent();
        }

        private void buttonFindNext_Click(object sender, RoutedEventArgs e)
        {
            // Both strings are lowercased and the search runs only from the caret onward, with no
            // wrap, so past the last match nothing changes.
            int foundPosition = Editor.Text.ToLower().IndexOf(textBoxSearch.Text.ToLower(), Editor.TextArea.Caret.Offset, StringComparison.InvariantCulture);

            if (foundPosition >= 0)
            {
                Editor.TextArea.Caret.Offset = foundPosition + textBoxSearch.Text.Length;
                Editor.TextArea.Selection = new SimpleSelection(foundPosition, Editor.TextArea.Caret.Offset);
                Editor.TextArea.Caret.BringCaretToView();
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            textBoxSearch.Focus();
        }

        private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                buttonFindNext_Click(sender, new RoutedEventArgs());
            }
        }
    }
}
