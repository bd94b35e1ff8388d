/*
 * Dialog for editing Settings. Initialize hands the CodeAssistance to the embedded compiler
 * settings control and must run before SetSettings, which loads the check boxes and compiler
 * settings. After OK, the caller reads GetSettings.
 */
using System.Windows;
using System.Windows.Controls;

using DirectXMetaData;

using HlslCompiler;
using SlimDX.D3DCompiler;

namespace EffectEd
{
    public partial class SettingsDialog : Window
    {
        public SettingsDialog()
        {
            InitializeComponent();
        }

        public void Initialize(CodeAssistance codeAssistance)
        {
            compilerSettingsControl.Initialize(codeAssistance);
        }

        public void SetSettings(Settings settings)
        {
            checkBoxSaveOnClose.IsChecked = settings.AlwaysSaveOnClose;
            checkBoxShowLineNumbers.IsChecked = settings.ShowLineNumbers;

            compilerSettingsControl.SetCompilerSettings(settings.DefaultCompilerSettings);
        }

        /// <summary>
        /// Builds a new object instead of editing the one given to SetSettings. WindowWidth and
        /// WindowHeight stay 0 and WindowState stays Normal, because the dialog has no controls for
        /// them.
        /// </summary>
        public Settings GetSettings()
        {
            return new Settings
            {
                ShowLineNumbers = checkBoxShowLineNumbers.IsChecked.Value,
                AlwaysSaveOnClose = checkBoxSaveOnClose.IsChecked.Value,
                DefaultCompilerSettings = compilerSettingsControl.GetCompilerSettings(),
            };
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
