/*
 * Searches depth-first through facility, installation, room and zone view models for the one whose
 * domain object is the very same instance as the seed, compared by reference rather than equality.
 * Each Visit method checks its own object first, then visits its children and stops as soon as
 * Result is set, so Result holds the first match in tree order or stays null. Result is never
 * cleared, so each search needs a new visitor.
 */
using CuttingEdge.Conditions;

namespace Tornevel.MassCalculator.ViewModel.Visitors
{
	/// <summary>
	/// Поиск объекта у которого совпадает ссылка
	/// </summary>
	public class DomainObjectSearchViewModelVisitor<T> : IViewModelVisitor
		where T : class
	{
		private T seed;

		public DomainObjectSearchViewModelVisitor(T seed)
		{
			// A null seed is rejected here with an exception.
			Condition.Requires(seed, "seed")
				.IsNotNull();

			this.seed = seed;
		}

		public DomainViewModel Result { get; private set; }

		public void VisitFacility(FacilityViewModel viewModel)
		{
			if (object.ReferenceEquals(viewModel.Facility, this.seed))
			{
				this.Result = viewModel;
				return;
			}

			foreach (InstallationViewModel installation in viewModel.Installations)
			{
				installation.Visit(this);
				if (this.Result != null)
				{
					return;
				}
			}
		}

		public void VisitInstallation(InstallationViewModel viewModel)
		{
			if (object.ReferenceEquals(viewModel.Installation, this.seed))
			{
				this.Result = viewModel;
				return;
			}

			foreach (RoomViewModel room in viewModel.Rooms)
			{
				room.Visit(this);
				if (this.Result != null)
				{
					return;
				}
			}
		}

		public void VisitRoom(RoomViewModel viewModel)
		{
			if (object.ReferenceEquals(viewModel.Room, this.seed))
			{
				this.Result = viewModel;
				return;
			}

			foreach (ZoneViewModel zone in viewModel.Zones)
			{
				zone.Visit(this);
				if (this.Result != null)
				{
					return;
				}
			}
		}

		public void VisitZone(ZoneViewModel viewModel)
		{
			if (object.ReferenceEquals(viewModel.Zone, this.seed))
			{
				this.Result = viewModel;
			}
		}
	}
}
