/*
 * Code-behind for the stub panel; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Tornevel.MassCalculator.Windows.Panels
{
	public partial class StubPanel : UserControl
	{
		public StubPanel()
		{
			this.InitializeComponent();
		}
	}
}
