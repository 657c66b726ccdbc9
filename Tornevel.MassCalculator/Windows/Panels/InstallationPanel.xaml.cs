/*
 * Code-behind for the installation panel; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Tornevel.MassCalculator.Windows.Panels
{
	public partial class InstallationPanel : UserControl
	{
		public InstallationPanel()
		{
			this.InitializeComponent();
		}
	}
}
