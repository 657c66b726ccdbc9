/*
 * Wraps a domain Installation for the tree. Push keeps a reference to the installation and
 * rebuilds Rooms as one RoomViewModel per room, and Pull writes back into that same object. Room
 * list edits made through AddRoom and RemoveRoom mark the shared ModificationTracker, while Push
 * does not. Visit dispatches to the visitor's installation method, and subclasses supply the type
 * label and CreateInstallation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Tornevel.Domain.Model.Input;
using Tornevel.MassCalculator.ViewModel.Visitors;
using Tornevel.UI.Shared.ViewModel;

namespace Tornevel.MassCalculator.ViewModel
{
    public abstract class InstallationViewModel : DomainViewModel, IDataModifier<Installation>
    {
        /// <summary>
        /// Leaves Installation null, so DispenseTimeSeconds and Pull throw until Push has run.
        /// </summary>
        public InstallationViewModel()
        {
            Rooms = new ObservableCollection<RoomViewModel>();
        }

        public InstallationViewModel(Installation installation)
            : this()
        {
            Push(installation);
        }

        public Installation Installation
        {
            get;
            private set;
        }

        public ObservableCollection<RoomViewModel> Rooms
        {
            get;
            private set;
        }

        public int DispenseTimeSeconds
        {
            get
            {
                return Installation.DispenseTimeSeconds;
            }
        }

        public abstract string InstallationType
        {
            get;
        }

        public void Push(Installation objectToModify)
        {
            Installation = objectToModify;

            Rooms.Clear();
            foreach (Room room in objectToModify.Rooms)
            {
                Rooms.Add(new RoomViewModel(room));
            }
        }

        public Installation Pull()
        {
            Installation inst = Installation;
            // Facility-dependent values are refreshed before the rooms are replaced. The room list
            // is then cleared and refilled from each RoomViewModel's Pull in the view's order, so
            // removed rooms drop out and added ones appear.
            inst.UpdateFacilityDependentValues();
            inst.Rooms.Clear();
            foreach (RoomViewModel room in Rooms)
            {
                inst.Rooms.Add(room.Pull());
            }
            return inst;
        }

        public override void Visit(IViewModelVisitor visitor)
        {
            visitor.VisitInstallation(this);
        }

        /// <summary>
        /// Добавляет модель помещения в список помещений установки
        /// </summary>
        public void AddRoom(RoomViewModel room)
        {
            Rooms.Add(room);
            ModificationTracker.Instance.MarkModified();
        }

        /// <summary>
        /// Удаляет модель помещения (даже если это последнее) из списка помещений установки
        /// </summary>
        public void RemoveRoom(RoomViewModel room)
        {
            Rooms.Remove(room);
            ModificationTracker.Instance.MarkModified();
        }

        protected abstract Installation CreateInstallation();
    }
}
