/*
 * Represents one row of the mass calculation input grid, tied to an installation and, for room
 * rows, to a room. Module type is read from and written to the installation. Pipe waste mass and
 * the user load coefficient live in per-room maps on FacilityConditions keyed by room identifier,
 * so all rows for the same room share them. The maximum load coefficient is a RestrictedDouble
 * whose range comes from the fill ratio; its changes are written back to the map and re-announced
 * as MaximumLoadCoefficient. The other properties are plain values set from outside.
 */
using System.ComponentModel;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.References;
using System.Linq;

namespace Tornevel.MassCalculator.ViewModel
{
	/// <summary>
	/// Представление строки в таблице ввода значений
	/// </summary>
	public class GridRowViewModel : INotifyPropertyChanged
	{
		private Room room;
		private Installation installation;

		private RestrictedDouble maximumLoadCoefficient;

		public GridRowViewModel(Installation installation, Room room = null)
		{
			this.room = room;
			this.installation = installation;

			if (installation != null)
			{
				double fillRatio = ReferenceEnvironment.Instance.ReferenceDirectory.FillRatioReference.GetFillRatio(
					installation.Facility.Conditions.FireFightingAgent, installation.ModuleType);
				// The allowed range runs from 44% to 100% of the fill ratio. For example, a fill
				// ratio of 0.8 gives 0.352 to 0.8, and Current starts at 0.8.
				double min = 0.44 * fillRatio;
				this.maximumLoadCoefficient = new RestrictedDouble(min, fillRatio);
				if (this.installation != null && this.room != null)
				{
					double? coef = FacilityConditions.UserDefinedCoefficientByRoom[room.Identifier];
					// A null stored value fails this test, because null comparisons are false, and
					// so does a value above the fill ratio or below 0. In those cases the map
					// entry is reset to the fill ratio and Current keeps its starting value. A
					// stored value between 0 and the lower bound is still accepted; for example,
					// 0.2 with a fill ratio of 0.8 is taken, and IsValid then reports false.
					if (coef <= fillRatio && coef != null && coef >= 0)
					{
						this.maximumLoadCoefficient.Current = coef;
					}
					else
					{
						FacilityConditions.UserDefinedCoefficientByRoom[room.Identifier] = fillRatio;
					}
				}
				else
				{
					// Installation rows with no room get no maximum coefficient, so the property
					// returns null for them.
					this.maximumLoadCoefficient = null;
				}

				if (this.maximumLoadCoefficient != null)
				{
					// Subscribed only after Current was set from the map, so loading the stored
					// value does not write it back.
					this.maximumLoadCoefficient.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
					{
						if (e.PropertyName == RestrictedDouble.CurrentPropertyName)
						{
							if (this.installation != null && this.room != null)
							{
								FacilityConditions.UserDefinedCoefficientByRoom[this.room.Identifier] =
									(sender as RestrictedDouble).Current;
							}
						}
						// Raised for every notification from the coefficient, not only for changes
						// to Current.
						this.OnPropertyChanged("MaximumLoadCoefficient");
					};
				}
			}
			else
			{
				// Rows with no installation get an unbound 0 to 1 range starting at 1, with no
				// write-back.
				this.maximumLoadCoefficient = new RestrictedDouble(0, 1);
			}
		}

		/// <summary>
		/// Builds a row with neither an installation nor a room.
		/// </summary>
		public GridRowViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Событие изменения свойства
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Наименование объекта
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Объем объекта
		/// </summary>
		public double? Volume { get; set; }

		/// <summary>
		/// Необходимая масса ОТВ
		/// </summary>
		public double? EssentialMassKilos { get; set; }

		/// <summary>
		/// Расчетная масса
		/// </summary>
		public double? CalculatedMassKilos { get; set; }

		/// <summary>
		/// Количество модулей ОТВ
		/// </summary>
		public int? ModulesCount { get; set; }

		/// <summary>
		/// Тип модуля ОТВ
		/// </summary>
		public ModuleType ModuleType
		{
			get { return this.installation == null ? null : this.installation.ModuleType; }
			set
			{
				// Acting only on a real change means re-selecting the same module does not mark
				// the document modified. Rows with no installation ignore the setter.
				if (this.installation != null && this.installation.ModuleType != value)
				{
					this.installation.ModuleType = value;
					ModificationTracker.Instance.MarkModified();
				}
			}
		}

		/// <summary>
		/// Расчетный коэффициент загрузки
		/// </summary>
		public RestrictedDouble CalculatedLoadCoefficient { get; set; }

		/// <summary>
		/// Максимальный эффективный коэффициент загрузки
		/// </summary>
		public RestrictedDouble MaximumLoadCoefficient
		{
			get { return this.maximumLoadCoefficient; }
		}

		/// <summary>
		/// Расчетная загрузка одного баллона
		/// </summary>
		public double? CalculatedModuleLoad { get; set; }

		/// <summary>
		/// Округленная загрузка одного баллона
		/// </summary>
		public double? RoundedModuleLoad { get; set; }

		/// <summary>
		/// Расчетная масса огнетушащего вещества для пожаротушения
		/// </summary>
		public double? TotalMassKilos { get; set; }

		/// <summary>
		/// Масса остатков ОТВ в трубопроводе
		/// </summary>
		public double PipeWasteMassKilos
		{
			get
			{
				if (this.installation != null)
				{
					if (this.installation is ModularInstallation)
					{
						// A modular installation's value is stored under its first room, whichever
						// room this row has. An installation with no rooms makes First throw.
						return FacilityConditions.PipeWasteMassKilosByRoom[this.installation.Rooms.First().Identifier];
					}
					else if (this.installation is CentralizedInstallation && this.room != null)
					{
						return FacilityConditions.PipeWasteMassKilosByRoom[this.room.Identifier];
					}
				}

				// Rows with no installation, and centralized rows with no room, read 0 and ignore
				// writes.
				return 0;
			}
			set
			{
				if (this.installation != null)
				{
					if (this.installation is ModularInstallation)
					{
						FacilityConditions.PipeWasteMassKilosByRoom[this.installation.Rooms.First().Identifier] = value;
					}
					else if (this.installation is CentralizedInstallation && this.room != null)
					{
						FacilityConditions.PipeWasteMassKilosByRoom[this.room.Identifier] = value;
					}
				}
			}
		}

		/// <summary>
		/// Можно ли менять модель модуля для строки
		/// </summary>
		public bool CanChangeModuleType
		{
			get
			{
				if (this.installation != null)
				{
					if (this.installation is ModularInstallation)
					{
						// Modular rows allow a change only once a module type is set, while
						// centralized rows allow it only when tied to a room.
						return this.ModuleType != null;
					}
					else if (this.installation is CentralizedInstallation && this.room != null)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Событие изменения свойства
		/// </summary>
		private void OnPropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
