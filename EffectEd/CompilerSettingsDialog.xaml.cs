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
            compilerSettingsControl1.Initialize(codeAssistance);
        }

        public void SetCompilerSettings (CompilerSettings compilerSettings)
        {
            compilerSettingsControl1.SetCompilerSettings (compilerSettings);
        }

        public CompilerSettings GetCompilerSettings ()
        {
            return compilerSettingsControl1.GetCompilerSettings ();
        }

		/// <summary>
		/// Setting DialogResult closes the window and makes ShowDialog return true.
		/// </summary>
		private void Button_Click (object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		/// <summary>
		/// Returns false from ShowDialog for an explicit Cancel click.
		/// </summary>
		private void Button_Click_1 (object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}
	}
}
