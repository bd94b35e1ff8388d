/*
 * Runs an HLSL effect editor window that keeps a DocumentController and the editor text in step
 * through events: the controller pulls text from hlslEdit and pushes text into it, and its
 * file-name and modified events refresh the title. Settings are loaded in the constructor, which
 * always leaves _settings non-null (loaded or default) before any handler reads it. Window_Loaded
 * then subscribes the controller, opens a startup file, and sets up highlighting, code assistance
 * and completion. Compile and code completion use the settings embedded in the document text when
 * the parser finds them, and otherwise the default settings. The status bar shows the caret's
 * place in the parsed expression tree until compile feedback tints it red or green.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using CodeParser;
using CodeParser.Expressions;
using DirectXMetaData;
using EffectEd.CodeCompletion;
using EffectEd.HlslEditor;
using HlslCompiler;
using Microsoft.Win32;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Editing;
using Common;

namespace EffectEd
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// These commands are static and shared by every window, and their key gestures are added
        /// in LoadCommands.
        /// </summary>
        public static RoutedCommand SaveCommand = new RoutedCommand();
        public static RoutedCommand FindCommand = new RoutedCommand();
        public static RoutedCommand CompileCommand = new RoutedCommand();

        /// <summary>
        /// Null while no search window is open, because the window's Closed handler clears it.
        /// </summary>
        private SearchWindow _searchWindow;
        private readonly DocumentController _documentController;
        private Settings _settings;
        /// <summary>
        /// Stays null when CodeAssistance.xml is missing or fails to load.
        /// </summary>
        private CodeAssistance _codeAssistance;

        public MainWindow()
        {
            InitializeComponent();

            _documentController = new DocumentController();
            LoadSettings();
            LoadCommands();

            // Both caret moves and text edits refresh the status bar, so the hierarchy shown
            // matches the current text at the caret.
            hlslEdit.TextArea.Caret.PositionChanged += CaretOnPositionChanged;
            hlslEdit.TextChanged += CaretOnPositionChanged;
        }

        /// <summary>
        /// Clears any red or green compile tint and shows the hierarchy with dots turned into "
        /// &gt; ", so "A.B" shows as "A &gt; B"; each call parses the whole text again.
        /// </summary>
        private void CaretOnPositionChanged(object sender, EventArgs eventArgs)
        {
            statusBar.Background = Brushes.Transparent;
            statusBar.Items[0] = GetUserFriendlyHierarchy().Replace(".", " > ");
        }

        private void LoadCommands()
        {
            SaveCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control, "Ctrl+S"));
            FindCommand.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control, "Ctrl+F"));
            CompileCommand.InputGestures.Add(new KeyGesture(Key.F5, ModifierKeys.None, "F5"));
            // F5 and F6 both run the compile command.
            CompileCommand.InputGestures.Add(new KeyGesture(Key.F6, ModifierKeys.None, "F6"));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters here: the controller events are subscribed before the startup file
            // loads, so ContentSet fills the editor and the title updates. textEditor_TextChanged
            // is attached only afterwards, in InitializeHlslEditor, so that load does not pass
            // through it.
            try
            {
                InitializeDocumentController();
                ProcessStartupArguments();
                InitializeHlslEditor();
                InitializeCodeAssistance();
                ConfigureCodeCompletion();

                AllowDrop = true;
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps; for example, a missing hlsl10.xshd
                // leaves code assistance and completion unset and drag-and-drop off.
                MessageBox.Show(ex.Message, "Startup error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void LoadSettings()
        {
            // Cleared so that the null check in TryLoadSettings reflects only this load attempt.
            _settings = null;
            if (!TryLoadSettings())
            {
                MessageBox.Show("Could not load settings file \"\\data\\settings.xml\". Using default.", "Settings", MessageBoxButton.OK, MessageBoxImage.Error);
                _settings = GetDefaultSettings();
            }
            // Runs for loaded and default settings alike, so the editor options and window size
            // are always set.
            ApplySettings();
            RestoreWindowState();
        }

        private void RestoreWindowState()
        {
            Width = _settings.WindowWidth;
            Height = _settings.WindowHeight;
            WindowState = _settings.WindowState;
        }

        private void ApplySettings()
        {
            hlslEdit.ShowLineNumbers = _settings.ShowLineNumbers;
        }

        /// <summary>
        /// Returns true only when the file exists and loads into a non-null object; load exceptions
        /// are swallowed so that LoadSettings falls back to the defaults.
        /// </summary>
        private bool TryLoadSettings()
        {
            if(File.Exists(DataFiles.GetAbsolutePath("settings.xml")))
            {
                try
                {
                    _settings = SavableObject<Settings>.Load(DataFiles.GetAbsolutePath("settings.xml"));
                }
                catch (Exception)
                { }
            }

            return _settings != null;
        }

        private static Settings GetDefaultSettings()
        {
            // DefaultCompilerSettings here is what Compile and completion use when the document
            // text carries no settings of its own.
            return new Settings
                {
                    ShowLineNumbers = true, 
                    AlwaysSaveOnClose = false,
                    WindowWidth = 1024,
                    WindowHeight = 768,
                    WindowState = WindowState.Normal,
                    DefaultCompilerSettings = new CompilerSettings()
                    {
                        Direct3D = "10", 
                        Profile = "fx_4_0", 
                        ShaderFlags = SlimDX.D3DCompiler.ShaderFlags.WarningsAreErrors
                    }
                };
        }

        private void InitializeCodeAssistance()
        {
            var filename = DataFiles.GetAbsolutePath("CodeAssistance.xml");
            // A missing file is silent, while a file that fails to load shows an error, and both
            // leave _codeAssistance null.
            if (File.Exists(filename))
            {
                try
                {
                    _codeAssistance = SavableObject<CodeAssistance>.Load(filename);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not load \"\\data\\CodeAssistance.xml\": " + ex.Message, "No code assistance", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ConfigureCodeCompletion()
        {
            try
            {
                var codeCompletionProvider = new CodeCompletionProvider();
                codeCompletionProvider.CodeAssistanceConfigurationRequested += CodeAssistanceConfigurationRequested;

                hlslEdit.CodeCompletionProvider = codeCompletionProvider;
            }
            catch (Exception)
            {
                MessageBox.Show("Code completion failed to initialize.");
            }
        }

        /// <summary>
        /// Resolves the completion configuration in three lookups: the Direct3D version in
        /// Versions, the profile name within that version, then the configuration that the profile
        /// names. With the defaults, a version "10" holding a profile "fx_4_0" is needed. Each
        /// missing step throws with a message naming it, and SingleOrDefault also throws if two
        /// entries match.
        /// </summary>
        private void CodeAssistanceConfigurationRequested(object sender, CodeAssistanceConfigurationEventArgs e)
        {
            var compilerSettings = GetCompilerSettings();
            var version = _codeAssistance.Versions.SingleOrDefault(v => v.Version == compilerSettings.Direct3D);
            if (version == null)
                throw new Exception(string.Format("No code assistance found for Direct3D version {0}", compilerSettings.Direct3D));

            var profile = version.CompileProfiles.SingleOrDefault(p => p.Name == compilerSettings.Profile);
            if (profile == null)
                throw new Exception(string.Format("No code assistance found for Direct3D version {0}, Profile {1}", compilerSettings.Direct3D, compilerSettings.Profile));

            e.Configuration = _codeAssistance.CodeAssistanceConfigurations.SingleOrDefault(c => c.Name == profile.CodeAssistanceConfiguration);

            if (e.Configuration == null)
                throw new Exception(string.Format("Code assistance configuration with name \"{0}\" referred by Direct3D version {1}, Profile {2}, does not exist.", profile.CodeAssistanceConfiguration, version.Version, profile.Name));
        }

        private void InitializeDocumentController()
        {
            _documentController.FileNameChanged += FileNameChanged;
            _documentController.ContentRequested += ContentRequested;
            _documentController.ContentSet += ContentSet;
            _documentController.ModifiedChanged += ModifiedChanged;
        }

        private void ModifiedChanged(object sender, EventArgs eventArgs)
        {
            UpdateTitle();
        }

        /// <summary>
        /// The controller pushes new or loaded content into the editor here.
        /// </summary>
        private void ContentSet(object sender, ContentEventArgs e)
        {
            hlslEdit.Text = e.Content;
        }

        private void ContentRequested(object sender, ContentEventArgs e)
        {
            // Supplies the editor's current text whenever the controller asks for it.
            e.Content = hlslEdit.Text;
        }

        /// <summary>
        /// The reader is disposed as soon as the definition is loaded; a missing file throws into
        /// the catch in Window_Loaded.
        /// </summary>
        private void InitializeHlslEditor()
        {
            //Load our customized highlighting definition
            using (var reader = new XmlTextReader(DataFiles.GetAbsolutePath("hlsl10.xshd")))
            {
                hlslEdit.SyntaxHighlighting = HighlightingLoader.Load(reader, HighlightingManager.Instance);
            }

            hlslEdit.TextChanged += textEditor_TextChanged;
            hlslEdit.Focus();
        }

        private void ProcessStartupArguments()
        {
            string[] startupArguments = ((App)Application.Current).StartupArguments;
           
            // Only the first argument is used, and only when it names an existing file; otherwise
            // the editor starts empty.
            if (startupArguments.Length > 0 && File.Exists(startupArguments[0]))
            {
                _documentController.Load(startupArguments[0]);
            }
        }

        private void FileNameChanged(object sender, EventArgs eventArgs)
        {
            UpdateTitle();
        }

        private void buttonNew_Click(object sender, RoutedEventArgs e)
        {
            _documentController.New();
        }

        private string GetTitle()
        {
            if(_documentController.FileName == null)
            {
                return "EffectEd - <new file>";
            }

            // For example "EffectEd - shader.fx *" when modified; an unmodified title keeps a
            // trailing space.
            return string.Format("EffectEd - {0} {1}", Path.GetFileName(_documentController.FileName), _documentController.Modified ? "*" : string.Empty);
        }

        private void UpdateTitle()
        {
            Title = GetTitle();
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            _documentController.Save();
        }

        private void textEditor_TextChanged(object sender, EventArgs e)
        {
            // Only the first edit after an unmodified state sets the flag and the title, so later
            // keystrokes skip the title refresh.
            if (_documentController.Modified)
            {
                return;
            }

            _documentController.Modified = true;
            UpdateTitle();
        }

        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            _documentController.Load();
        }


        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Auto-save applies only to documents that have a file name; untitled documents go
            // through the prompt in CheckAndSaveModifications. If either path returns false,
            // closing is cancelled.
            if (_settings.AlwaysSaveOnClose && _documentController.FileName != null) // fileName check to prevent saving (empty) file that were not yet opened.
            {
                // always save
                if (!_documentController.Save())
                {
                    // saving wasn't done so let a save prompt handle the closing cancellation behavior
                    e.Cancel = true;
                }
            }
            else
            {
                if (!_documentController.CheckAndSaveModifications())
                {
                    e.Cancel = true;
                }
            }

            // window closing may proceed
            if (!e.Cancel)
            {
                // save settings
                _settings.WindowHeight = (int)Height;
                // Height and Width are truncated to whole pixels, so 1023.6 is stored as 1023.
                _settings.WindowWidth = (int)Width;
                _settings.WindowState = WindowState;
                // The settings file is rewritten on every close that is not cancelled.
                SaveSettings();
            }
        }

        private void ButtonCompile_Click(object sender, RoutedEventArgs e)
        {
            Compile();
        }

        private void Compile()
        {
            // Settings are read again on every compile, so edits to the embedded settings take
            // effect immediately.
            var messages = Compiler.Compile(hlslEdit.Text, GetCompilerSettings());
            ShowFeedback(messages, "Compile succeeded", "Compile failed");
        }

        private CompilerSettings GetCompilerSettings()
        {
            // A null result means the text carries no settings, and the defaults are used instead.
            return CompilerSettingsParser.GetCompilerSettings(hlslEdit.Text) ?? _settings.DefaultCompilerSettings;
        }

        /// <summary>
        /// Non-empty feedback shows the list and tints the status bar red at alpha 50 of 255. Null
        /// or empty feedback hides the list and tints it green, which is how
        /// ShowFileCompilerSettings clears old messages.
        /// </summary>
        private void ShowFeedback(List<Feedback> feedback, string feedbackEmptyMessage, string feedbackNotEmptyMessage)
        {
            if (feedback != null && feedback.Count > 0)
            {
                listViewMessages.ItemsSource = feedback;
                listViewMessages.Visibility = Visibility.Visible;
                statusBar.Items[0] = feedbackNotEmptyMessage;
                statusBar.Background = new SolidColorBrush(Color.FromArgb(50, 255, 0, 0));
            }
            else
            {
                listViewMessages.Visibility = Visibility.Collapsed;
                statusBar.Background = new SolidColorBrush(Color.FromArgb(50, 0, 255, 0));
                statusBar.Items[0] = feedbackEmptyMessage;
            }
        }

        private void listViewMessages_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (listViewMessages.SelectedItem != null)
            {
                // The Row and Column of the selected message decide where the editor selects a
                // word.
                var line = (Feedback)listViewMessages.SelectedItem;
                hlslEdit.SelectWordAt(line.Row, line.Column);
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            if (_documentController.FileHasChangedOutOfProc)
            {
                // The flag is cleared before asking, so each outside change prompts once, and
                // answering No keeps the editor's text.
                _documentController.FileHasChangedOutOfProc = false;
                var result = MessageBox.Show("Your current effect file has been modified outside HLSL Editor. Do you want to load these changes?", "Reload needed", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    _documentController.Reload();
                }
            }
        }

        private void MenuItemAbout_Click(object sender, RoutedEventArgs e)
        {

            MessageBox.Show(string.Format(
                "EffectEd - by Jordan Sample \n\n" +
                "Version: {0} - 01/02/2012", Assembly.GetExecutingAssembly().GetName().Version), "About", 
                MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void MenuItemSaveAs_Click(object sender, RoutedEventArgs e)
        {
            _documentController.SaveAs();
        }

        private void MenuItemExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MenuItemSettings_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SettingsDialog();
            dialog.Initialize(_codeAssistance);
            dialog.SetSettings(_settings);
            var result = dialog.ShowDialog();
            // A cancelled or closed dialog leaves the settings untouched. Otherwise the new
            // settings replace _settings and are applied and written to file at once.
            if (!result.HasValue || !result.Value) { return; }
            _settings = dialog.GetSettings();
            ApplySettings();
            SaveSettings();
        }

        private void SaveSettings()
        {
            SavableObject<Settings>.Save(DataFiles.GetAbsolutePath("settings.xml"), _settings);
        }

        private void ButtonCompilerSettings_Click(object sender, RoutedEventArgs e)
        {
            ShowFileCompilerSettings();
        }

        private void ShowFileCompilerSettings()
        {
            // Old feedback is cleared first, and the dialog starts from the embedded settings or
            // the defaults. On OK, the text is rewritten with the chosen settings. Any exception,
            // including a parse error, is shown as a single message, which turns the status bar
            // red.
            var dialog = new CompilerSettingsDialog();
            dialog.Initialize(_codeAssistance);
            try
            {
                ShowFeedback(null, string.Empty, string.Empty);
                var fileCompilerSettings = CompilerSettingsParser.GetCompilerSettings(hlslEdit.Text) ?? _settings.DefaultCompilerSettings;
                dialog.SetCompilerSettings(fileCompilerSettings);
                var result = dialog.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    hlslEdit.Text = CompilerSettingsParser.SetCompilerSettings(hlslEdit.Text, dialog.GetCompilerSettings());
                }
            }
            catch (Exception ex)
            {
                ShowFeedback(new List<Feedback>(new[] { new Feedback(ex.Message) }), string.Empty, string.Empty);
            }
        }

        private void SaveCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _documentController.Save();
        }

        private void SaveCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Saving is always enabled, even when nothing has changed.
            e.CanExecute = true;
        }

        private void FindCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFindWindow();
        }

        private void OpenFindWindow()
        {
            // One search window is reused while open; after it closes the field is null, so a new
            // one is built, because a closed WPF window cannot be shown again.
            if (_searchWindow == null)
            {
                _searchWindow = new SearchWindow{ Editor = hlslEdit };
                _searchWindow.Closed += (s, args) => _searchWindow = null;
            }

            _searchWindow.Show();
            _searchWindow.Focus();
        }

        private void FindCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void MenuItemFind_Click(object sender, RoutedEventArgs e)
        {
            OpenFindWindow();
        }

        private void MenuItemUndo_Click(object sender, RoutedEventArgs e)
        {
            hlslEdit.TextEditor.Undo();
        }

        private void MenuItemRedo_Click(object sender, RoutedEventArgs e)
        {
            hlslEdit.TextEditor.Redo();
        }

        private void MenuItemShowContext_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(string.Format(
            "The cursors current hierarchical position in the expression tree is: \n\n" +
            "{0}\n\n" +
            "This value or a part of it can be used as a ContextExpression in the CodeAssistance.xml file to add " +
            "code completion data to this particular location in HLSL code. It's allowed to omit identifiers from " +
            "this ContextExpression for more general behavior or when they simply are not required to identify " +
            "this location.", GetUserFriendlyHierarchy()), "Context", 
            MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private string GetUserFriendlyHierarchy()
        {
            // Parses the whole text and takes the hierarchy of the expression at the caret. It
            // removes the first "SingleToken" and every "Sequence" and "TokenChain", then joins
            // the rest with dots, so [X, Sequence, Y, SingleToken] gives "X.Y".
            var tree = new Parser().Parse(hlslEdit.Text);
            var exp = tree.TreeRoot.FindExpressionAt(hlslEdit.TextEditor.CaretOffset);
            var hierarchy = exp.GetHierarchy();
            hierarchy.Remove("SingleToken");
            while (hierarchy.Contains("Sequence")) hierarchy.Remove("Sequence");
            while (hierarchy.Contains("TokenChain")) hierarchy.Remove("TokenChain");

            return string.Join(".", hierarchy);
        }

        private void MenuItemCompile_Click(object sender, RoutedEventArgs e)
        {
            Compile();
        }

        private void MenuItemCompilerSettings_Click(object sender, RoutedEventArgs e)
        {
            ShowFileCompilerSettings();
        }

        private void CompileCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Compile();
        }

        private void CompileCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Window_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, as a copy; other data shows the no-drop cursor.
            e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only the first dropped file is loaded; any others are ignored.
                if (filenames.Any())
                {
                    _documentController.Load(filenames.First());
                }
            }
        }
    }
}
