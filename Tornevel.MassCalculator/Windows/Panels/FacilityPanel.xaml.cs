/*
 * Raises the shared Edit command on a button click, passing the panel's DataContext as parameter
 * and targeting the containing window so that the window's bindings handle it.
 */
using System.Windows;
using System.Windows.Controls;
using Tornevel.MassCalculator.Controllers;

namespace Tornevel.MassCalculator.Windows.Panels
{
    public partial class FacilityPanel : UserControl
    {
        public FacilityPanel()
        {
            InitializeComponent();
        }

        private void OnEditFacilityButtonClick(object sender, RoutedEventArgs e)
        {
            CommandLibrary.Edit.Execute(DataContext, Window.GetWindow(this));
        }
    }
}
