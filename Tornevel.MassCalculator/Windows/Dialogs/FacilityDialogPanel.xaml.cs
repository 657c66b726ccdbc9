/*
 * Dialog panel code-behind that loads its XAML and exposes the altitude coefficient table, ranges
 * paired with coefficients, from the shared reference directory.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Tornevel.Domain.References;

namespace Tornevel.MassCalculator.Windows.Dialogs
{
	public partial class FacilityDialogPanel : UserControl
	{
		public FacilityDialogPanel()
		{
			this.InitializeComponent();
		}

		public IEnumerable<ReferenceItem<Range, double>> AltitudeReference
		{
			get { return ReferenceEnvironment.Instance.ReferenceDirectory.AltitudeCoefficientReference.Items; }
		}
	}
}
