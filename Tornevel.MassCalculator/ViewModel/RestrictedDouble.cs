using System.ComponentModel;
using CuttingEdge.Conditions;

namespace Tornevel.MassCalculator.ViewModel
{
	/// <summary>
	/// Range-checked value for grid cells. Current is not clamped. Out-of-range input is kept and
	/// reported through IsValid and ErrorMessage.
	/// </summary>
	public class RestrictedDouble : INotifyPropertyChanged
	{
		/// <summary>
		/// Min property name
		/// </summary>
		public const string MinPropertyName = "Min";

		/// <summary>
		/// Max property name
		/// </summary>
		public const string MaxPropertyName = "Max";

		/// <summary>
		/// Current property name
		/// </summary>
		public const string CurrentPropertyName = "Current";

		/// <summary>
		/// Минимальный допустимый показатель
		/// </summary>
		protected double minp;

		/// <summary>
		/// Максимальный допустимый показатель
		/// </summary>
		protected double maxp;

		/// <summary>
		/// Текущий показатель
		/// </summary>
		protected double? currentp;

		public RestrictedDouble(double min, double max, double current)
		{
			// Throws when max is below min. An equal min and max is allowed.
			Condition.Requires(max, "max").IsGreaterOrEqual(min);

			this.Min = min;
			this.Max = max;
			this.Current = current;
		}

		/// <summary>
		/// Current starts at max.
		/// </summary>
		public RestrictedDouble(double min, double max)
			: this(min, max, max)
		{
		}

		/// <summary>
		/// Occurs when a property value is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets the Min property value.
		/// </summary>
		public double Min
		{
			get { return minp; }
			private set
			{
					minp = value;
			}
		}

		/// <summary>
		/// Gets the Max property value.
		/// </summary>
		public double Max
		{
			get { return maxp; }
			private set
			{
					maxp = value;
			}
		}

		/// <summary>
		/// Gets the Current property value.
		/// </summary>
		public double? Current
		{
			get { return currentp; }
			set
			{
				// Raises the event on every assignment, even when the value is unchanged.
				currentp = value;
				this.OnPropertyChanged(RestrictedDouble.CurrentPropertyName);
			}
		}

		public bool IsValid
		{
			// A null Current counts as valid. Both bounds are inclusive.
			get { return !this.Current.HasValue || (this.Current >= this.Min && this.Current <= this.Max); }
		}

		public string ErrorMessage
		{
			// Bounds are formatted with the current culture.
			get { return string.Format("Значение должно быть в интервале от {0} до {1}", this.Min, this.Max); }
		}

		public override string ToString()
		{
			return this.Current.ToString();
		}

		/// <summary>
		/// Raises the PropertyChanged event if needed.
		/// </summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		protected void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
