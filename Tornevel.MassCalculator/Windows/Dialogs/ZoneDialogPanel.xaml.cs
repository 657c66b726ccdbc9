using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Tornevel.Domain.Infrastructure;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.References;

namespace Tornevel.MassCalculator.Windows.Dialogs
{
	/// <summary>
	/// Zone properties; the concentration is chosen from the provider's reference. The zone's
	/// own error (the embrasure area against the volume) is shown under the fields.
	/// </summary>
	public partial class ZoneDialogPanel : UserControl
	{
		public ZoneDialogPanel(IReferenceProvider<string, double> concentrationProvider)
		{
			this.InitializeComponent();
			this.concentrationCombo.ItemsSource = concentrationProvider.GetReference().Items;
			this.DataContextChanged += (sender, e) =>
			{
				var zone = e.NewValue as INotifyPropertyChanged;
				if (zone != null)
				{
					zone.PropertyChanged += (s, args) => this.ShowError();
				}

				this.ShowError();
			};
		}

		private void ShowError()
		{
			var zone = this.DataContext as IDataErrorInfo;
			this.errorText.Text = zone == null ? null : zone.Error;
		}
	}

	/// <summary>
	/// Shows a volume as its three measures and reads one value or three measures back.
	/// </summary>
	public class VolumeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var volume = (Volume)value;
			return string.Format("{0} x {1} x {2}", Formatters.Format(volume.Width), Formatters.Format(volume.Depth), Formatters.Format(volume.Height));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			try
			{
				return Volume.FromString((string)value);
			}
			catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
			{
				return DependencyProperty.UnsetValue;
			}
		}
	}
}
