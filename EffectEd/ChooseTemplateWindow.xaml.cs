/*
 * Lets the user pick an effect template by listing every *.fx file in the data folder's templates
 * directory, showing the selected file read-only with HLSL highlighting, and closing with a true
 * result on OK or double-click. Callers read SelectedFilename after the dialog closes to get the
 * chosen path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.IO;

using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;

namespace EffectEd
{
    public partial class ChooseTemplateWindow : Window
    {
        public ChooseTemplateWindow()
        {
            InitializeComponent();

            // The list is filled before the editor is configured, so nothing is selected yet and
            // no preview loads before highlighting is in place.
            LoadTemplates();

            using (var xmlHlsl = new XmlTextReader(DataFiles.GetAbsolutePath("hlsl10.xshd")))
            {
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // highlighting file might reference.
                xmlHlsl.XmlResolver = null;
                this.editPreview.SyntaxHighlighting = HighlightingLoader.Load(xmlHlsl, HighlightingManager.Instance);
            }

            this.editPreview.TextEditor.IsReadOnly = true;
            this.editPreview.TextEditor.FontSize = 10.0;
            this.editPreview.TextEditor.BorderThickness = new Thickness(1);
            this.editPreview.TextEditor.BorderBrush = new SolidColorBrush(Colors.Gray);
            this.editPreview.LineNumberMargin.Visibility = System.Windows.Visibility.Collapsed;

            // Preselects the first template when the folder has any. With no .fx files nothing is
            // selected, OK is not enabled by this code, and SelectedFilename returns null.
            if (listBoxTemplates.Items.Count > 0)
                listBoxTemplates.SelectedIndex = 0;
        }

        public string SelectedFilename
        {
            get { return (string)listBoxTemplates.SelectedValue; }
        }

        private void LoadTemplates()
        {
            string templateDirectory = DataFiles.GetAbsolutePath("templates");

            // Each item pairs a display name with the full path, and SelectedValue is read as that
            // path. Sorting uses the full path, so text before a '$' sets the order but is not
            // shown.
            listBoxTemplates.ItemsSource = (from f in Directory.GetFiles(templateDirectory, "*.fx")
                                            orderby f
                                            select new Tuple<string, string>(GetDisplayName(f), f));
        }

        /// <summary>
        /// Cuts at the first '$': "2$Blur.fx" gives "Blur", "a$b$c.fx" gives "b$c", and a name
        /// without '$' is used as it is.
        /// </summary>
        private string GetDisplayName(string filename)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(filename);

            if (name.Contains('$'))
                name = name.Substring(name.IndexOf('$') + 1);

            return name;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Clearing the selection leaves OK enabled and the preview unchanged. File read errors are
        /// not caught here.
        /// </summary>
        private void listBoxTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBoxTemplates.SelectedItems.Count > 0)
            {
                buttonOk.IsEnabled = true;
                editPreview.Text = File.ReadAllText((string)listBoxTemplates.SelectedValue);
            }
        }

        private void listBoxTemplates_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (listBoxTemplates.SelectedItems.Count > 0)
                DialogResult = true;
        }
    }
}
