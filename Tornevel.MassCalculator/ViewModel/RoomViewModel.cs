/*
 * Edits a Room through bindable copies of its name, minimum temperature and pipe volume, plus one
 * ZoneViewModel per zone. Push loads the room's values into fields and rebuilds the zone list.
 * Pull writes them back into that same Room and re-adds each zone's pulled Zone in list order.
 * AddZone and RemoveZone change only the view-model list and mark the document modified, so the
 * room's own zones catch up only on Pull.
 */
using System.Collections.ObjectModel;
using Tornevel.Domain.Model.Input;
using Tornevel.MassCalculator.ViewModel.Visitors;
using Tornevel.UI.Shared.ViewModel;

namespace Tornevel.MassCalculator.ViewModel
{
	/// <summary>
	/// Для окна "Помещение"
	/// </summary>
	public class RoomViewModel : DomainViewModel, IDataModifier<Room>
	{
		private string name;
		private int minTemperature;
		private double pipeVolume;

		public RoomViewModel(Room room) 
		{
			// Created before Push, because Push clears and refills it.
			this.Zones = new ObservableCollection<ZoneViewModel>();
			this.Push(room);
		}

		/// <summary>
		/// Объект
		/// </summary>
		public Room Room { get; private set; }

		/// <summary>
		/// Имя объекта
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.SetNoMessage(() => this.Name, ref this.name, value); }
		}

		/// <summary>
		/// Минимальная температура воздуха
		/// </summary>
		public int MinTemperature
		{
			get { return this.minTemperature; }
			set { this.Set(() => this.MinTemperature, ref this.minTemperature, value); }
		}

		/// <summary>
		/// Объем трубопровода
		/// </summary>
		public double PipeVolume
		{
			get { return this.pipeVolume; }
			set { this.Set(() => this.PipeVolume, ref this.pipeVolume, value); }
		}

		public ObservableCollection<ZoneViewModel> Zones { get; private set; }

		public void Push(Room objectToModify)
		{
			this.Room = objectToModify;
			// Assigns fields directly rather than through the setters, so loading skips their Set
			// and SetNoMessage calls.
			this.name = objectToModify.Name;
			this.minTemperature = objectToModify.MinTemperature;
			this.pipeVolume = objectToModify.PipeVolume;
			this.Zones.Clear();
			foreach (Zone zone in objectToModify.Zones)
			{
				this.Zones.Add(new ZoneViewModel(zone));
			}
		}

		public Room Pull()
		{
			var result = this.Room;

			result.Name = this.name;
			result.MinTemperature = this.minTemperature;
			result.PipeVolume = this.pipeVolume;
			// Zones removed in the view disappear here, because the room's list is rebuilt
			// entirely from the view models.
			result.Zones.Clear();
			foreach (ZoneViewModel zone in this.Zones)
			{
				result.AddZone(zone.Pull());
			}

			return result;
		}

		public override void Visit(IViewModelVisitor visitor)
		{
			visitor.VisitRoom(this);
		}

		public void AddZone(ZoneViewModel zone)
		{
			this.Zones.Add(zone);
			ModificationTracker.Instance.MarkModified();
		}

		public void RemoveZone(ZoneViewModel zone)
		{
			this.Zones.Remove(zone);
			ModificationTracker.Instance.MarkModified();
		}
	}
}
