using System.Windows.Controls;

namespace Tornevel.MassCalculator.Windows.Dialogs
{
	/// <summary>
	/// Room properties: name, minimum temperature and pipe volume.
	/// </summary>
	public partial class RoomDialogPanel : UserControl
	{
		public RoomDialogPanel()
		{
			this.InitializeComponent();
		}
	}
}
