/*
 * Splash window that App shows during startup; once loaded, it writes the product version into
 * versionText using a Russian "Version" caption.
 */
using System.Windows;
using Tornevel.UI.Shared;

namespace Tornevel.MassCalculator.Windows
{
    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            InitializeComponent();
        }

        private void WindowOnLoaded(object sender, RoutedEventArgs e)
        {
            string productVersion = VersionUtils.GetProductVersion();
            versionText.Text = string.Format("Версия {0}", productVersion);
        }
    }
}
