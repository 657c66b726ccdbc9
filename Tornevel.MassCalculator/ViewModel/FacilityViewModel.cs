/*
 * Connects a Facility to its editing panel. Push copies the facility's name, conditions and
 * installations into view models, picking a modular or centralized installation view model for
 * each item. Pull writes those values back into the same Facility object. If the fire-fighting
 * agent has changed, Pull also resets every zone's concentration to the first entry in the
 * concentration reference for the new agent. Adding or removing installations marks the document
 * modified through the shared tracker, and Visit lets visitors walk the facility, installation,
 * room and zone tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.References;
using Tornevel.MassCalculator.ViewModel.Visitors;
using Tornevel.UI.Shared.ViewModel;

namespace Tornevel.MassCalculator.ViewModel
{
	/// <summary>
	/// Для панели "Расчет масс огнетушащих составов"
	/// </summary>
	public class FacilityViewModel : DomainViewModel, IDataModifier<Facility>
	{
		private string name;

		public FacilityViewModel(Facility facility) 
		{
			// Must exist before Push runs, because Push clears and refills this same collection
			// instead of replacing it.
			Installations = new ObservableCollection<InstallationViewModel>();

			this.Push(facility);
		}

		/// <summary>
		/// Имя объекта
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.SetNoMessage(() => this.Name, ref this.name, value); }
		}

		/// <summary>
		/// Объект
		/// </summary>
		public Facility Facility { get; private set; }

		/// <summary>
		/// Условия
		/// </summary>
		public FacilityConditionsViewModel Conditions { get; private set; }

		/// <summary>
		/// Установки
		/// </summary>
		public ObservableCollection<InstallationViewModel> Installations { get; private set; }

		/// <summary>
		/// Путь к последнему выбранному файлу
		/// </summary>
		public string FacilityFilePath { get; set; }

		public void Push(Facility objectToModify)
		{
			this.Facility = objectToModify;
			// Assigns the backing field rather than Name, so the setter's SetNoMessage call does
			// not run while loading.
			this.name = objectToModify.Name;
			// Conditions gets a new view model on each Push, whereas Installations keeps its
			// collection instance.
			this.Conditions = new FacilityConditionsViewModel(objectToModify.Conditions);
			this.Installations.Clear();
			foreach (Installation installation in objectToModify.Installations)
			{
				this.Installations.Add(this.CreateInstallationViewModel(installation));
			}
		}

		public Facility Pull()
		{
			var result = this.Facility;

			result.Name = this.name;

			// The facility-wide pipe waste and user coefficient are copied into the conditions
			// view model first, so that its Pull carries them into the new conditions object.
			this.Conditions.PipeWasteMassKilos = this.Facility.Conditions.GlobalPipeWasteMassKilos;
			this.Conditions.UserDefinedCoefficient = this.Facility.Conditions.GlobalUserDefinedCoefficient.Value;
			var conditions = this.Conditions.Pull();
			// Must be compared before the next line replaces the old conditions, since afterwards
			// both sides would be the same object.
			bool agentChanged = conditions.FireFightingAgent != result.Conditions.FireFightingAgent;
			result.Conditions = conditions;
			if (agentChanged)
			{
				var reference = ReferenceEnvironment.Instance.ReferenceDirectory.ConcentrationReference;
				// Uses the first item of the new agent's concentration table; if that item is 7.5,
				// every zone gets 7.5 whatever it held before. An empty table makes First throw.
				var concentration = reference.AgentConcentrations[conditions.FireFightingAgent].Items.First().Value;

				// Runs before the installation loop below, so the zone view models already hold
				// the new value when their installations are pulled.
				foreach (
					var zone in
						from installationViewModel in this.Installations
						from roomViewModel in installationViewModel.Rooms
						from zoneViewModel in roomViewModel.Zones
						select zoneViewModel)
				{
					zone.FireFightingConcentration = concentration;
				}
			}

			// Rebuilds the domain list from the view models in their current order, so
			// installations removed in the view are dropped here.
			result.Installations.Clear();
			foreach (InstallationViewModel installation in this.Installations)
			{
				result.AddInstallation(installation.Pull());
			}

			return result;
		}

		public override string ToString()
		{
			return this.name;
		}

		public override void Visit(IViewModelVisitor visitor)
		{
			visitor.VisitFacility(this);
		}

		public void ReplaceInstallation(InstallationViewModel oldInstallationViewModel, InstallationViewModel newInstallationViewModel)
		{
			// The new item takes the old one's position; IndexOf gives -1 for an installation not
			// in the list, and RemoveAt then throws.
			int index = this.Installations.IndexOf(oldInstallationViewModel);
			this.Installations.RemoveAt(index);
			this.Installations.Insert(index, newInstallationViewModel);
		}

		public void AddInstallation(InstallationViewModel installation)
		{
			this.Installations.Add(installation);
			ModificationTracker.Instance.MarkModified();
		}

		public void RemoveInstallation(InstallationViewModel installation)
		{
			this.Installations.Remove(installation);
			ModificationTracker.Instance.MarkModified();
		}

		private InstallationViewModel CreateInstallationViewModel(Installation installation)
		{
			// Anything that is not a ModularInstallation is cast to CentralizedInstallation, so
			// any other subtype throws InvalidCastException.
			if (installation is ModularInstallation)
			{
				return new ModularInstallationViewModel((ModularInstallation)installation);
			}

			return new CentralizedInstallationViewModel((CentralizedInstallation)installation);
		}
	}
}
