/*
 * Holds editor preferences such as save-on-close, line numbers, default compiler settings and main
 * window size and state, and is stored through SavableObject.
 */
using SlimDX.D3DCompiler;
using Common;
using System.Windows;
using HlslCompiler;

namespace EffectEd
{
    /// <summary>
    /// Defines a storage container for the editor settings.
    /// </summary>
    public class Settings : SavableObject<Settings>
    {
        public bool AlwaysSaveOnClose { get; set; }
        public bool ShowLineNumbers { get; set; }
        public CompilerSettings DefaultCompilerSettings { get; set; }
        public int WindowWidth { get; set; }
        public int WindowHeight { get; set; }
        public WindowState WindowState { get; set; }

        /// <summary>
        /// Copies AlwaysSaveOnClose and a clone of DefaultCompilerSettings. The other properties
        /// keep their defaults, and a null DefaultCompilerSettings throws NullReferenceException.
        /// </summary>
        public Settings Clone()
        {
            return new Settings
            {
                AlwaysSaveOnClose = this.AlwaysSaveOnClose,
                DefaultCompilerSettings = this.DefaultCompilerSettings.Clone()
            };
        }
    }
}
