/*
 * Edits HLSL compiler settings. Initialize fills the Direct3D list from a CodeAssistance, and
 * choosing a version refills the profile list. SetCompilerSettings copies a CompilerSettings
 * object into the combo boxes, entry-point box and flag check boxes, and GetCompilerSettings
 * builds a new object from them. Shader and effect flags are rebuilt from None, so a flag with no
 * check box does not survive a round trip.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using DirectXMetaData;

using HlslCompiler;

using SlimDX.D3DCompiler;

namespace EffectEd
{
    /// <summary>
    /// Interaction logic for CompilerSettingsControl.xaml
    /// </summary>
    public partial class CompilerSettingsControl : UserControl
    {
        /// <summary>
        /// Shared by Initialize, which sets it, and the Direct3D selection handler, which looks up
        /// that version's profiles in it.
        /// </summary>
        private CodeAssistance _codeAssistance;

        public CompilerSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before SetCompilerSettings and before any selection change, because
        /// comboBoxDirect3D_SelectionChanged reads _codeAssistance.
        /// </summary>
        public void Initialize(CodeAssistance codeAssistance)
        {
            _codeAssistance = codeAssistance;

            comboBoxDirect3D.DisplayMemberPath = "Version";
            comboBoxDirect3D.SelectedValuePath = "Version";

            comboBoxDirect3D.ItemsSource = _codeAssistance.Versions;
        }

        public void SetCompilerSettings(HlslCompiler.CompilerSettings settings)
        {
            // Must come before the profile line: changing the version fires the selection handler,
            // which replaces the profile list and selects its first entry.
            comboBoxDirect3D.SelectedValue = settings.Direct3D;
            // Profile must name one of the chosen version's profiles. Otherwise no profile is
            // selected and GetCompilerSettings throws when it reads the profile's name.
            comboBoxProfile.SelectedValue = settings.Profile;
            textBoxEntryPoint.Text = settings.EntryPoint;
            checkBoxAvoidFlowControl.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.AvoidFlowControl);
            checkBoxDebug.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.Debug);
            checkBoxEnableBackwardsCompatibility.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.EnableBackwardsCompatibility);
            checkBoxEnableIEEEStrictness.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.EnableIEEEStrictness);
            checkBoxEnableStrictness.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.EnableStrictness);
            checkBoxForceSoftwarePixelShader.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.ForcePSSoftwareNoOpt);
            checkBoxForceSoftwareVertexShader.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.ForceVSSoftwareNoOpt);
            checkBoxNoPreshader.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.NoPreshader);
            // Optimization level 1 has no line here or in GetCompilerSettings, so its checkbox is
            // neither loaded nor saved. Level 2 may be the bits of levels 0 and 3 together, so each
            // level is compared whole rather than tested bit by bit.
            var optimizationLevel = settings.ShaderFlags & (ShaderFlags.OptimizationLevel0 | ShaderFlags.OptimizationLevel2 | ShaderFlags.OptimizationLevel3);
            checkBoxOptimizationLevel0.IsChecked = optimizationLevel == ShaderFlags.OptimizationLevel0;
            checkBoxOptimizationLevel2.IsChecked = optimizationLevel == ShaderFlags.OptimizationLevel2;
            checkBoxOptimizationLevel3.IsChecked = optimizationLevel == ShaderFlags.OptimizationLevel3;
            checkBoxPackMatrixColumnMajor.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.PackMatrixColumnMajor);
            checkBoxPackMatrixRowMajor.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.PackMatrixRowMajor);
            checkBoxPartialPrecision.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.PartialPrecision);
            checkBoxPreferFlowControl.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.PreferFlowControl);
            checkBoxSkipOptimization.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.SkipOptimization);
            checkBoxSkipValidation.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.SkipValidation);
            checkBoxWarningsAreErrors.IsChecked = settings.ShaderFlags.HasFlag(ShaderFlags.WarningsAreErrors);

            // Effect flags are a separate enum from shader flags and map to their own three check
            // boxes.
            checkBoxAllowSlowOperations.IsChecked = settings.EffectFlags.HasFlag(EffectFlags.AllowSlowOperations);
            checkBoxChildEffect.IsChecked = settings.EffectFlags.HasFlag(EffectFlags.ChildEffect);
            checkBoxSingleThreaded.IsChecked = settings.EffectFlags.HasFlag(EffectFlags.SingleThreaded);
        }

        public HlslCompiler.CompilerSettings GetCompilerSettings()
        {
            var settings = new HlslCompiler.CompilerSettings();

            // Both combo boxes need a selection, or the cast yields null and reading Version or
            // Name throws NullReferenceException.
            settings.Direct3D = (comboBoxDirect3D.SelectedItem as DirectX).Version;
            settings.Profile = (comboBoxProfile.SelectedItem as Profile).Name;
            settings.EntryPoint = textBoxEntryPoint.Text;

            // Starting from None means the result holds exactly the flags whose boxes are checked.
            settings.ShaderFlags = ShaderFlags.None;

            // IsChecked.Value throws InvalidOperationException if a check box is in the
            // indeterminate (null) state.
            if (checkBoxAvoidFlowControl.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.AvoidFlowControl;
            if (checkBoxDebug.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.Debug;
            if (checkBoxEnableBackwardsCompatibility.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.EnableBackwardsCompatibility;
            if (checkBoxEnableIEEEStrictness.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.EnableIEEEStrictness;
            if (checkBoxEnableStrictness.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.EnableStrictness;
            if (checkBoxForceSoftwarePixelShader.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.ForcePSSoftwareNoOpt;
            if (checkBoxForceSoftwareVertexShader.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.ForceVSSoftwareNoOpt;
            if (checkBoxNoPreshader.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.NoPreshader;
            // Several checked levels are ORed together, and SetCompilerSettings may read the
            // combined bits back as a different level or as none.
            if (checkBoxOptimizationLevel0.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.OptimizationLevel0;
            if (checkBoxOptimizationLevel2.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.OptimizationLevel2;
            if (checkBoxOptimizationLevel3.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.OptimizationLevel3;
            if (checkBoxPackMatrixColumnMajor.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.PackMatrixColumnMajor;
            if (checkBoxPackMatrixRowMajor.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.PackMatrixRowMajor;
            if (checkBoxPartialPrecision.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.PartialPrecision;
            if (checkBoxPreferFlowControl.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.PreferFlowControl;
            if (checkBoxSkipOptimization.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.SkipOptimization;
            if (checkBoxSkipValidation.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.SkipValidation;
            if (checkBoxWarningsAreErrors.IsChecked.Value)
                settings.ShaderFlags |= ShaderFlags.WarningsAreErrors;

            settings.EffectFlags = EffectFlags.None;

            if (checkBoxAllowSlowOperations.IsChecked.Value)
                settings.EffectFlags |= EffectFlags.AllowSlowOperations;
            if (checkBoxChildEffect.IsChecked.Value)
                settings.EffectFlags |= EffectFlags.ChildEffect;
            if (checkBoxSingleThreaded.IsChecked.Value)
                settings.EffectFlags |= EffectFlags.SingleThreaded;

            return settings;
        }

        private void comboBoxDirect3D_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            comboBoxProfile.DisplayMemberPath = "Name";
            comboBoxProfile.SelectedValuePath = "Name";
            
            // Single throws if Versions has no entry or more than one entry for the selected
            // version. Profiles are listed by name.
            comboBoxProfile.ItemsSource = (from v in _codeAssistance.Versions
                                           where v.Version == (comboBoxDirect3D.SelectedItem as DirectX).Version
                                           select v).Single().CompileProfiles.OrderBy(p => p.Name);
            // Always selects the first profile by name, which replaces any earlier profile choice.
            // For this reason SetCompilerSettings sets the profile only after the version.
            comboBoxProfile.SelectedIndex = 0;
        }

        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Round-trips the controls through a CompilerSettings object, so they then show only
            // what that object can hold. For example, two checked optimization levels whose ORed
            // bits match no single level leave all three level boxes cleared.
            SetCompilerSettings(GetCompilerSettings());
        }
    }
}
