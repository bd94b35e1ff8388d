using System.Windows;
using System.Windows.Controls;

namespace EffectEd
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Gets the starup arguments.
        /// </summary>
        public string[] StartupArguments { get; private set; }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Application.Startup"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.StartupEventArgs"/> that contains the event data.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // The base call runs first so handlers attached to Startup see the event before the
            // arguments are stored. StartupArguments stays null until this runs.
            base.OnStartup(e);

            this.StartupArguments = e.Args;
        }
    }
}
