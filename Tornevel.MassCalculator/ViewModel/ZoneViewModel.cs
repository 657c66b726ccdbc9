/*
 * Edits a fire-fighting Zone. Push copies its name, volume, embrasure area, K4, concentration and
 * P into fields, the setters change them with notification, and Pull writes them back into the
 * same Zone instance. Validation follows IDataErrorInfo: the object-level Error checks embrasure
 * area against volume, and the indexer checks K4 and Volume. Each check uses an IMassValidator
 * fetched from the service locator. An invalid CheckupResult maps to its message and a valid one
 * maps to null, which means no error.
 */
using System.ComponentModel;
using Tornevel.Domain;
using Tornevel.Domain.Infrastructure;
using Tornevel.Domain.Model;
using Tornevel.Domain.Model.Input;
using Tornevel.MassCalculator.ViewModel.Visitors;
using Tornevel.UI.Shared.ViewModel;

namespace Tornevel.MassCalculator.ViewModel
{
	/// <summary>
	/// Для окна "Зона пожаротушения"
	/// </summary>
	public class ZoneViewModel : DomainViewModel, IDataModifier<Zone>, IDataErrorInfo
	{
		private string name;
		private Volume volume;
		private double embrasureArea;
		private double k4;
		private double fireFightingConcentration;
		private double p;

		public ZoneViewModel(Zone zone)
		{
			this.Push(zone);
		}

		/// <summary>
		/// Объект
		/// </summary>
		public Zone Zone { get; private set; }

		/// <summary>
		/// Имя объекта
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.SetNoMessage(() => this.Name, ref this.name, value); }
		}

		/// <summary>
		/// Объем
		/// </summary>
		public Volume Volume
		{
			get { return this.volume; }
			set { this.Set(() => this.Volume, ref this.volume, value); }
		}

		/// <summary>
		/// Площадь проемов для выброса газо-аэрозольной смеси ОТВ
		/// </summary>
		public double EmbrasureArea
		{
			get { return this.embrasureArea; }
			set { this.Set(() => this.EmbrasureArea, ref this.embrasureArea, value); }
		}

		/// <summary>
		/// Поправочный коэффициент K4
		/// </summary>
		public double K4
		{
			get { return this.k4; }
			set { this.Set(() => this.K4, ref this.k4, value); }
		}

		/// <summary>
		/// Требуемая концентрация огнетушащего состава для тушения пожара
		/// </summary>
		public double FireFightingConcentration
		{
			get { return this.fireFightingConcentration; }
			set { this.Set(() => this.FireFightingConcentration, ref this.fireFightingConcentration, value); }
		}

		/// <summary>
		/// Величина требуемой концентрации в защищаемом объеме начала разрушения конструкций зоны в кг/м3
		/// </summary>
		public double P
		{
			get { return this.p; }
			set { this.Set(() => this.P, ref this.p, value); }
		}

		/// <summary>
		/// Validates the current fields rather than the Zone, so the result reflects unsaved edits.
		/// </summary>
		public string Error
		{
			get
			{
				return this.MapCheckupResult(
					this.GetValidator().ValidateEmbrasureArea(
						this.volume,
						this.embrasureArea));
			}
		}

		/// <summary>
		/// Only "K4" and "Volume" are checked, with a case-sensitive match; any other column name
		/// returns null.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				if (columnName.Equals("K4"))
				{
					return MapCheckupResult(
						this.GetValidator().ValidateK4(
							this.k4));
				}
				else
				if (columnName.Equals("Volume"))
				{
					return this.MapCheckupResult(
						this.GetValidator().ValidateVolume(
							this.volume));
				}
				return null;
			}
		}

		/// <summary>
		/// Assigns the backing fields directly, bypassing the setters' Set calls while loading.
		/// </summary>
		public void Push(Zone objectToModify)
		{
			this.Zone = objectToModify;
			this.name = objectToModify.Name;
			this.volume = objectToModify.Volume;
			this.embrasureArea = objectToModify.EmbrasureArea;
			this.k4 = objectToModify.K4;
			this.fireFightingConcentration = objectToModify.FireFightingConcentration;
			this.p = objectToModify.P;
		}

		/// <summary>
		/// Returns the Zone given to Push after updating it, not a copy; RoomViewModel.Pull adds it
		/// back into the room's zone list.
		/// </summary>
		public Zone Pull()
		{
			var result = this.Zone;

			result.Name = this.name;
			result.Volume = this.volume;
			result.EmbrasureArea = this.embrasureArea;
			result.K4 = this.k4;
			result.FireFightingConcentration = this.fireFightingConcentration;
			result.P = this.p;

			return result;
		}

		public override void Visit(IViewModelVisitor visitor)
		{
			visitor.VisitZone(this);
		}

		private string MapCheckupResult(CheckupResult result)
		{
			if (!result.IsValid)
			{
				return result.Message;
			}

			return null;
		}

		/// <summary>
		/// Looked up on every validation call rather than cached.
		/// </summary>
		private IMassValidator GetValidator()
		{
			return ServiceLocator.Instance.Locate<IMassValidator>();
		}
	}
}
