/*
 * Modal dialog that passes code-assistance data and compiler settings straight through to the
 * embedded compilerSettingsControl and reports OK or Cancel.
 */
using System.Windows;
using DirectXMetaData;
using HlslCompiler;

namespace EffectEd
{
	public partial class CompilerSettingsDialog : Window
	{
		public CompilerSettingsDialog ()
		{
			InitializeComponent ();
		}

        public void Initialize(CodeAssistance codeAssistance)
        {
            compilerSettingsControl.Initialize(codeAssistance);
        }

        public void SetCompilerSettings (CompilerSettings compilerSettings)
        {
            compilerSettingsControl.SetCompilerSettings (compilerSettings);
        }

        public CompilerSettings GetCompilerSettings ()
        {
            return compilerSettingsControl.GetCompilerSettings ();
        }

		private void buttonOk_Click (object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes a window opened with ShowDialog and makes that call
			// return this value.
			DialogResult = true;
		}

		private void buttonCancel_Click (object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}
	}
}
