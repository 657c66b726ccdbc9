/*
 * About window that shows the product version once loaded and closes on any key or mouse button
 * press.
 */
using System.Windows;
using System.Windows.Input;
using Tornevel.UI.Shared;

namespace Tornevel.MassCalculator.Windows {
  public partial class About {
    public About() {
      InitializeComponent();
    }

    private void WindowOnLoaded( object sender, RoutedEventArgs e ) {
      string productVersion = VersionUtils.GetProductVersion();
      // The Russian prefix means "Version".
      versionText.Text = string.Format( "Версия {0}", productVersion );
    }

    private void WindowOnKeyDown( object sender, KeyEventArgs e ) {
      // Marking the event handled keeps it from routing further before the window closes.
      e.Handled = true;
      Close();
    }

    private void Window_MouseDown( object sender, MouseButtonEventArgs e ) {
      e.Handled = true;
      Close();
    }

  }
}
