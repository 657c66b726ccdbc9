/*
 * Code-behind for the room panel: its edit button runs the shared Edit command on the panel's
 * DataContext, targeting the containing window.
 */
using System.Windows;
using System.Windows.Controls;
using Tornevel.MassCalculator.Controllers;

namespace Tornevel.MassCalculator.Windows.Panels
{
	public partial class RoomPanel : UserControl
	{
		public RoomPanel()
		{
			this.InitializeComponent();
		}

		private void OnEditRoomButtonClick(object sender, RoutedEventArgs e)
		{
			CommandLibrary.Edit.Execute(this.DataContext, Window.GetWindow(this));
		}
	}
}
