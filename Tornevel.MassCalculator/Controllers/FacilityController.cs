/*
 * Handles one facility in the UI from start to finish: creating, opening, saving and closing
 * facility files, and adding, removing, editing, converting and moving the installations, rooms
 * and zones under it. Each structural change is applied to both the domain model (Facility,
 * Installation, Room, Zone) and the matching view model, which is found by walking the
 * ApplicationViewModel.FacilityViewModel tree with a search visitor. The Can* properties, Insert,
 * Delete and the parameterless Edit all depend on currentViewModel, which the view sets through
 * ChangeCurrentViewModel. Unsaved state lives in the shared ModificationTracker singleton: after
 * Subscribe, each ModelChangedMessage marks it; loading and a successful save reset it; and
 * CloseFacility asks to save while it is set. ApplicationViewModel must be assigned before any
 * method that reaches the facility runs.
 */
using System;
using System.Linq;
using System.Windows;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Tornevel.Domain.Infrastructure;
using Tornevel.Domain.Model.Input;
using Tornevel.MassCalculator.Messages;
using Tornevel.MassCalculator.ViewModel;
using Tornevel.MassCalculator.ViewModel.Visitors;
using Tornevel.MassCalculator.Windows.Dialogs;
using Tornevel.UI.Shared;
using Tornevel.UI.Shared.Dialogs;


namespace Tornevel.MassCalculator.Controllers
{
    ///<summary>
    /// Контроллер модели презентации объекта защиты.
    ///</summary>
    public class FacilityController
    {
        #region Constructors

        ///<summary>
        /// Создает контроллер.
        ///</summary>
        ///<param name="mainWindow">Главное окно приложения.</param>
        public FacilityController(Window mainWindow, CalculationController calculationController, Common.RecentFileList recentFileList)
        {
            this.mainWindow = mainWindow;
            this.recentFileList = recentFileList;
            this.calculationController = calculationController;

            // The persister is built once with the default serializer and is used by both
            // OpenExistingFacility and Persist, so every load and save in this controller uses the
            // same format.
            this.persister = new FacilityPersister(new DefaultFacilitySerializer());
        }

        #endregion

        #region Public Properties

        ///<summary>
        /// Возвращает или задает модель презентации приложения.
        ///</summary>
        public ApplicationViewModel ApplicationViewModel { get; set; }

        ///<summary>
        /// Возвращает значение, определяющее, можно ли в данный момент добавлять помещение.
        ///</summary>
        public bool CanAddRoom
        {
            get
            {
                // On the facility node, AddRoom creates a room together with a new modular
                // installation. On an installation node it acts only for the centralized and
                // modular kinds.
                return currentViewModel is FacilityViewModel
                    || currentViewModel is InstallationViewModel;
            }
        }

        ///<summary>
        /// Возвращает значение, определяющее, можно ли в данный момент удалять помещение.
        ///</summary>
        public bool CanRemoveRoom
        {
            get
            {
                return currentViewModel is RoomViewModel;
            }
        }

        ///<summary>
        /// Возвращает значение, определяющее, можно ли в данный момент добавлять зону.
        ///</summary>
        public bool CanAddZone
        {
            get
            {
                return currentViewModel is RoomViewModel;
            }
        }

        ///<summary>
        /// Возвращает значение, определяющее, можно ли в данный момент удалять зону.
        ///</summary>
        public bool CanRemoveZone
        {
            get
            {
                // A zone can be removed only while its room keeps another zone. For example, a
                // room with 2 zones allows removal and one with 1 zone does not. Delete checks
                // this, so deleting through it never leaves a room without zones.
                if (!(currentViewModel is ZoneViewModel)) return false;

                ZoneViewModel viewModel = (ZoneViewModel)currentViewModel;
                Room room = viewModel.Zone.Room;
                return room.Zones.Count > 1;
            }
        }

        ///<summary>
        /// Возвращает значение, определяющее можно ли сохранить объект.
        ///</summary>
        public bool CanSaveFacility
        {
            get
            {
                // NewFacility marks a fresh facility as modified, so it can be saved at once.
                return ModificationTracker.Instance.IsModified;
            }
        }

        #endregion

        #region Public Methods

        ///<summary>
        /// Закрывает текущий объект защиты, выводя при необходимости запрос на сохранение.
        ///</summary>
        ///<returns>
        /// <c>True</c> если объект был закрыт успешно, <c>false</c> - иначе. Объект может не быть закрыт, если был выведен
        /// запрос на сохранение и был выбран вариант Отмена.
        ///</returns>
        public bool CloseFacility()
        {
            if (ModificationTracker.Instance.IsModified)
            {
                // Yes saves before closing, No discards the changes, and Cancel returns false so
                // the caller keeps the current facility. The facility view model is not replaced
                // here; callers do that after a true result.
                var result = Signaller.Question("Текущий объект был изменен. Сохранить изменения?").Show(mainWindow).Result;

                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }

                if (result == MessageBoxResult.Yes)
                {
                    SaveFacility();
                }
            }

            // Calculation results are cleared on every path that returns true, including when
            // there were no unsaved changes.
            calculationController.ClearResults();

            return true;
        }

        ///<summary>
        /// Создает новый объект защиты.
        ///</summary>
        public void NewFacility()
        {
            if (CloseFacility())
            {
                // Marking the new facility modified makes CanSaveFacility true and makes a later
                // close ask whether to save it.
                ApplicationViewModel.FacilityViewModel = new FacilityViewModel(new Facility());
                ModificationTracker.Instance.MarkModified();
                calculationController.ClearResults();
            }
        }

        ///<summary>
        /// Открывает объект защиты.
        ///</summary>
        public void OpenFacility()
        {
            if (CloseFacility())
            {
                // The file dialog is shown only after CloseFacility succeeds. Cancelling it leaves
                // the old facility view model in place, but its results have already been cleared.
                var dialog = FileDialog
                    .Open()
                    .Title("Открыть объект")
                    .Filter(MassCalculatorProjectsDescriptor.GetFileFilter());

                // Show returns a nullable bool; only an explicit true means a file was chosen.
                if (dialog.Show(mainWindow) == true)
                {
                    string facilityFilePath = dialog.FileName;
                    // Load errors are reported inside OpenExistingFacility, so results are cleared
                    // here whether or not loading succeeded.
                    OpenExistingFacility(facilityFilePath);

                    calculationController.ClearResults();
                }
            }
        }

        ///<summary>
        /// Открывает последний использовавшийся объект защиты по указанному пути файла.
        ///</summary>
        ///<param name="filePath">Путь к объекту защиты.</param>
        public void OpenRecentFacility(string filePath)
        {
            if (CloseFacility())
            {
                // Used for entries of the recent-files list. If the file no longer exists,
                // OpenExistingFacility removes it from that list.
                OpenExistingFacility(filePath);

                calculationController.ClearResults();
            }
        }

        ///<summary>
        /// Сохраняет текущий объект защиты.
        ///</summary>
        public void SaveFacility()
        {
            string filePath = ApplicationViewModel.FacilityViewModel.FacilityFilePath;

            // A facility that was never saved has no path, so saving falls back to the Save As
            // dialog. Once a path is set, later saves write there without asking.
            if (string.IsNullOrEmpty(filePath))
            {
                SaveFacilityAs();
                return;
            }

            Persist(filePath);
        }

        ///<summary>
        /// Сохраняет текущий объект под новым именем.
        ///</summary>
        public void SaveFacilityAs()
        {
            FacilityViewModel facilityViewModel = ApplicationViewModel.FacilityViewModel;

            // The dialog proposes the facility name as the file name, and takes its filter and
            // default extension from MassCalculatorProjectsDescriptor.
            var dialog = FileDialog
                .Save(facilityViewModel.Name)
                .Title("Сохранить объект")
                .Filter(MassCalculatorProjectsDescriptor.GetFileFilter())
                .Extension(MassCalculatorProjectsDescriptor.GetExtension());

            if (dialog.Show(mainWindow) == true)
            {
                string facilityFilePath = dialog.FileName;
                // The chosen path is stored on the view model before writing, so later
                // SaveFacility calls reuse it. It is added to the recent list after Persist
                // returns, since Persist catches IO errors itself.
                facilityViewModel.FacilityFilePath = facilityFilePath;
                Persist(facilityFilePath);

                AddFileToRecentList(facilityFilePath);
            }
        }

        ///<summary>
        /// Добавляет новое помещение или зону.
        ///</summary>
        public void Insert()
        {
            // Room takes priority: a facility or installation node gets a room, a room node gets a
            // zone, and any other node does nothing.
            if (CanAddRoom)
            {
                AddRoom();
            }
            else if (CanAddZone)
            {
                AddZone();
            }
        }

        ///<summary>
        /// Удаляет помещение или зону.
        ///</summary>
        public void Delete()
        {
            // A room node loses its room, a zone node loses its zone only if the room has more
            // zones, and any other node does nothing.
            if (CanRemoveRoom)
            {
                RemoveRoom();
            }
            else if (CanRemoveZone)
            {
                RemoveZone();
            }
        }

        ///<summary>
        /// Редактирует текущий объект.
        ///</summary>
        public void Edit()
        {
            // Acts on the node last set by ChangeCurrentViewModel. The overload ignores nodes that
            // are not a facility, room or zone.
            Edit(currentViewModel);
        }

        ///<summary>
        /// Редактирует заданный объект.
        ///</summary>
        ///<param name="viewModel">Редактируемый объект.</param>
        public void Edit(ViewModelBase viewModel)
        {
            if (viewModel is FacilityViewModel)
            {
                // Each edit opens a modal dialog bound to the given view model; only the facility
                // edit acts on the dialog result.
                EditFacility((FacilityViewModel)viewModel);
            }
            else if (viewModel is RoomViewModel)
            {
                EditRoom((RoomViewModel)viewModel);
            }
            else if (viewModel is ZoneViewModel)
            {
                EditZone((ZoneViewModel)viewModel);
            }
        }

        ///<summary>
        /// Добавляет новое помещение или модульную установку.
        ///</summary>
        public void AddRoom()
        {
            // A centralized installation receives a new room inside it: the model creates the room
            // first, then its view model is attached.
            if (currentViewModel is CentralizedInstallationViewModel)
            {
                CentralizedInstallationViewModel viewModel = (CentralizedInstallationViewModel)currentViewModel;

                Room room = viewModel.Installation.CreateRoom();
                viewModel.AddRoom(new RoomViewModel(room));
            }
            // On the facility node or a modular installation node, a new room is created together
            // with a new modular installation rather than added to an existing one.
            if (currentViewModel is FacilityViewModel || currentViewModel is ModularInstallationViewModel)
            {
                AddNewModularInstallationViewModel();
            }
        }

        ///<summary>
        /// Удаляет помещение.
        ///</summary>
        public void RemoveRoom()
        {
            // Does nothing unless a room node is current; Delete also checks this before calling.
            if (currentViewModel is RoomViewModel)
            {
                RoomViewModel viewModel = (RoomViewModel)currentViewModel;
                Room room = viewModel.Room;
                Facility facility = ApplicationViewModel.FacilityViewModel.Facility;
                // The installation is captured before DeleteRoom is called. It is used afterwards
                // to find its view model and to check whether it is now empty.
                Installation installation = room.Installation;

                string questionFormat = "Вы действительно хотите удалить помещение \"{0}\"?";

                string question = string.Format(questionFormat, room.Name);
                MessageBoxResult result = Signaller.Question(question).Show(mainWindow).Result;

                // Only Yes deletes. Any other answer leaves both the model and the tree unchanged.
                if (result == MessageBoxResult.Yes)
                {
                    installation.DeleteRoom(room);

                    // The installation view model is found by searching the facility tree for the
                    // node that wraps this installation.
                    InstallationViewModel installationViewModel = FindViewModelByObject<InstallationViewModel, Installation>(installation);
                    installationViewModel.RemoveRoom(viewModel);

                    // An installation left with no rooms is deleted from the facility and removed
                    // from the tree, so no empty installation remains after a room is deleted
                    // here.
                    if (installation.Rooms.Count == 0)
                    {
                        facility.DeleteInstallation(installation);
                        ApplicationViewModel.FacilityViewModel.RemoveInstallation(installationViewModel);
                    }
                }
            }
        }

        ///<summary>
        /// Добавляет новую зону.
        ///</summary>
        public void AddZone()
        {
            // Expects the current node to be a room; Insert calls this only when CanAddZone holds,
            // and the cast fails for any other node.
            RoomViewModel viewModel = (RoomViewModel)currentViewModel;

            // The room creates the zone model first; a view model over it is then attached to the
            // room's view model.
            Zone zone = viewModel.Room.CreateZone();
            viewModel.AddZone(new ZoneViewModel(zone));
        }

        ///<summary>
        /// Удаляет зону.
        ///</summary>
        public void RemoveZone()
        {
            // Expects a zone node; the cast fails for any other node.
            ZoneViewModel viewModel = (ZoneViewModel)currentViewModel;

            string questionFormat = "Вы действительно хотите удалить зону \"{0}\"?";
            string question = string.Format(questionFormat, viewModel.Name);
            MessageBoxResult result = Signaller.Question(question).Show(mainWindow).Result;

            if (result == MessageBoxResult.Yes)
            {
                // The model zone is deleted first. Then the view model of the zone's room is found
                // in the tree and the zone view model is removed from it.
                viewModel.Zone.Room.DeleteZone(viewModel.Zone);

                RoomViewModel roomViewModel = FindViewModelByObject<RoomViewModel, Room>(viewModel.Zone.Room);
                roomViewModel.RemoveZone(viewModel);
            }
        }

        ///<summary>
        /// Преобразует текущую модульную установку в централизованную.
        ///</summary>
        public void ConvertToCentralized()
        {
            // Expects the current node to be a modular installation view model; the cast fails
            // otherwise.
            ModularInstallationViewModel oldInstallationViewModel = (ModularInstallationViewModel)this.currentViewModel;

            ModularInstallation oldInstallation = (ModularInstallation)oldInstallationViewModel.Installation;
            Facility facility = ApplicationViewModel.FacilityViewModel.Facility;

            // The facility builds the centralized installation from the modular one, then swaps it
            // into both the model and the view-model tree at the same place. Edits still held by
            // the view models are pulled first, as the new view models are built from the model.
            oldInstallationViewModel.Pull();
            CentralizedInstallation newInstallation = facility.ConvertInstallation(oldInstallation);

            facility.ReplaceInstallation(oldInstallationViewModel.Installation, newInstallation);
            // A new CentralizedInstallationViewModel is built over the new model, so the old view
            // model's children are not reused.
            ApplicationViewModel.FacilityViewModel.ReplaceInstallation(oldInstallationViewModel, new CentralizedInstallationViewModel(newInstallation));
        }

        ///<summary>
        /// Меняет текущую модель презентации.
        ///</summary>
        public void ChangeCurrentViewModel(ViewModelBase viewModel)
        {
            // Set by the view when the selection changes. While it is null, every Can* property is
            // false.
            currentViewModel = viewModel;
        }

        ///<summary>
        /// Transfers installation to the specified position.
        ///</summary>
        ///<param name="installation">Installation to be transferred.</param>
        ///<param name="index">Target position.</param>
        public void ReplaceInstallationPosition(ModularInstallationViewModel installation, int index)
        {
            // Only the order in the model changes here; this method does not touch the view-model
            // tree.
            ApplicationViewModel.FacilityViewModel.Facility.ReplaceInstallationPosition(installation.Installation, index);
        }

        ///<summary>
        /// Moves room from previous location @roomViewModel to the new location @targetViewModel.
        ///</summary>
        public void MoveRoom(RoomViewModel roomViewModel, CentralizedInstallationViewModel targetViewModel)
        {
            // This must run before Facility.MoveRoom, because it finds the old installation
            // through roomViewModel.Room.Installation, which the move changes. If the room was the
            // only one there, that whole installation node is removed.
            this.DeleteRoomViewModelFromPreviousLocation(roomViewModel);
            targetViewModel.AddRoom(roomViewModel);

            // The model move happens after the view models have been rearranged.
            this.ApplicationViewModel.FacilityViewModel.Facility.MoveRoom(roomViewModel.Room, targetViewModel.Installation);
        }

        ///<summary>
        /// Extracts the specified room from previous location @roomViewModel and places it in the new ModularInstallation.
        ///</summary>
        public void ExtractRoom(RoomViewModel roomViewModel)
        {
            // This runs before Facility.ExtractRoom for the same reason as in MoveRoom: the old
            // installation is found through the room's current installation.
            this.DeleteRoomViewModelFromPreviousLocation(roomViewModel);
            // The new view model is built from the model, so edits still in the view model are
            // pulled first.
            roomViewModel.Pull();
            // The facility returns a new modular installation holding the room; a new view model
            // is built over it and added to the facility tree.
            var newInstallation = this.ApplicationViewModel.FacilityViewModel.Facility.ExtractRoom(roomViewModel.Room);
            ModularInstallationViewModel newInstallationViewModel = new ModularInstallationViewModel(newInstallation);
            this.ApplicationViewModel.FacilityViewModel.AddInstallation(newInstallationViewModel);
        }

        #endregion

        #region Public Members

        ///<summary>
        /// Открывает файл с объектом защиты.
        ///</summary>
        ///<param name="filePath">Путь к файлу с объектом защиты.</param>
        public void OpenExistingFacility(string filePath)
        {
            // Only file, IO, serialization and XML errors are caught and shown; any other
            // exception reaches the caller.
            try
            {
                // FacilityConditions is static and shared. It is cleared before loading, so
                // earlier conditions do not carry over, and it stays cleared even if the load
                // fails.
                FacilityConditions.ClearConditions();

                // The view model is replaced, its path set and the tracker reset only after Load
                // succeeds. On a caught error the previous facility view model stays in place.
                Facility facility = persister.Load(filePath);
                ApplicationViewModel.FacilityViewModel = new FacilityViewModel(facility);
                ApplicationViewModel.FacilityViewModel.FacilityFilePath = filePath;
                ModificationTracker.Instance.ResetModified();
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // Удаляем из списка последний открывавшихся файлов 
                recentFileList.RemoveFile(filePath);
                Signaller.Error(ex).Show(mainWindow);
            }
            catch (System.IO.IOException ex)
            {
                // FileNotFoundException is handled above because it derives from IOException and
                // would otherwise land here. Other IO errors leave the recent list unchanged.
                Signaller.Error(ex).Show(mainWindow);
            }
            catch (Exception ex) when (ex is System.Runtime.Serialization.SerializationException || ex is System.Xml.XmlException)
            {
                // A file that is not a facility file (an empty or binary one gives XmlException)
                // is reported the same way.
                Signaller.Error(ex).Show(mainWindow);
            }
        }

        ///<summary>
        /// Подписывает контроллер на различные события системы.
        ///</summary>
        public void Subscribe()
        {
            // Registers with the default messenger, with this controller as recipient. Until this
            // is called, model changes do not mark the facility modified.
            Messenger.Default.Register<ModelChangedMessage>(this, OnModelChanged);
        }

        #endregion

        #region Non-Public Members

        private void EditZone(ZoneViewModel viewModel)
        {
            // The concentration reference offered by the zone dialog depends on the fire-fighting
            // agent in the facility conditions, reached through the zone's room and installation.
            FireFightingAgent agent = viewModel.Zone.Room.Installation.Facility.Conditions.FireFightingAgent;
            ZoneDialogPanel dialogPanel = new ZoneDialogPanel(new ReferenceProvider(agent));

            // The dialog edits the zone view model through its data context; its result is not
            // checked here.
            var builder = new DialogBuilder(dialogPanel)
                .Owner(mainWindow)
                .Height(480)
                .Title("Редактирование зоны")
                .Caption("Зона").Description("Свойства зоны")
                .ImageUri(new Uri("pack://application:,,,/Resources/Images/zone-dialog.png"))
                .DataContext(viewModel);

            builder.Show();
        }

        private void EditRoom(RoomViewModel roomViewModel)
        {
            DialogBuilder builder = new DialogBuilder(new RoomDialogPanel())
                .Owner(mainWindow)
                .Title("Редактирование помещения")
                .Height(380)
                .Caption("Помещение").Description("Свойства помещения")
                .ImageUri(new Uri("pack://application:,,,/Resources/Images/room-dialog.png"))
                .DataContext(roomViewModel);

            builder.Show();
        }

        private void EditFacility(FacilityViewModel viewModel)
        {
            FacilityDialogPanel dialogPanel = new FacilityDialogPanel();
            DialogBuilder builder = new DialogBuilder(dialogPanel)
                .Owner(mainWindow)
                .Title("Редактирование объекта")
                .Width(440).Height(325)
                .Caption("Объект").Description("Свойства объекта")
                .ImageUri(new Uri("pack://application:,,,/Resources/Images/facility-dialog.png"))
                .DataContext(viewModel);

            // Only a true result pulls the dialog's edits into the model. A false or null result
            // leaves the model as it was.
            bool? isOk = builder.Show();

            if (isOk == true)
            {
                viewModel.Pull();

                // All per-room user-defined coefficients are reset after a confirmed facility
                // dialog. The keys are copied with ToList so the dictionary can be changed while
                // iterating.
                foreach (var key in FacilityConditions.UserDefinedCoefficientByRoom.Keys.ToList())
                {
                    FacilityConditions.UserDefinedCoefficientByRoom[key] = null;
                }
            }
        }

        private void AddNewModularInstallationViewModel()
        {
            FacilityViewModel facilityViewModel = ApplicationViewModel.FacilityViewModel;

            // With no facility view model there is nothing to add to, so this throws
            // InvalidOperationException instead.
            if (facilityViewModel == null)
            {
                throw new InvalidOperationException("Ошибка создания новой модульной установки");
            }

            Facility facility = facilityViewModel.Facility;
            // The facility creates the room and its modular installation together. The
            // installation is read back from the room, so the new view model wraps the objects the
            // facility stored.
            Room room = facility.CreateRoomWithModularInstallation();
            ModularInstallation installation = (ModularInstallation)room.Installation;
            InstallationViewModel installationViewModel = new ModularInstallationViewModel(installation);

            facilityViewModel.AddInstallation(installationViewModel);
        }

        private TViewModel FindViewModelByObject<TViewModel, TDomainObject>(DomainViewModel searchRoot, TDomainObject domainObject)
            where TViewModel : DomainViewModel
            where TDomainObject : class
        {
            // The visitor walks the view-model tree from searchRoot and records the node that
            // wraps domainObject. The result is cast to the requested view-model type.
            var visitor = new DomainObjectSearchViewModelVisitor<TDomainObject>(domainObject);
            searchRoot.Visit(visitor);

            return (TViewModel)visitor.Result;
        }

        private TViewModel FindViewModelByObject<TViewModel, TDomainObject>(TDomainObject domainObject)
            where TViewModel : DomainViewModel
            where TDomainObject : class
        {
            // Searches from the facility view model, the root of the whole tree.
            return this.FindViewModelByObject<TViewModel, TDomainObject>(this.ApplicationViewModel.FacilityViewModel, domainObject);
        }

        private void DeleteRoomViewModelFromPreviousLocation(RoomViewModel roomViewModel)
        {
            InstallationViewModel previousInstallationViewModel
                    = FindViewModelByObject<InstallationViewModel, Installation>(roomViewModel.Room.Installation);
            // If the room is the only one in its installation, the whole installation view model
            // is removed instead of just the room, so no empty installation node remains. For
            // example, moving the single room of a modular installation drops that installation's
            // node.
            if (previousInstallationViewModel.Rooms.Count == 1)
            {
                this.ApplicationViewModel.FacilityViewModel.RemoveInstallation(previousInstallationViewModel);
            }
            else
            {
                previousInstallationViewModel.RemoveRoom(roomViewModel);
            }
        }

        private void AddFileToRecentList(string fullPath)
        {
            recentFileList.InsertFile(fullPath);
        }

        private void Persist(string filePath)
        {
            // Only IO errors are caught and shown; any other exception reaches the caller.
            try
            {
                // Pull writes pending view-model edits into the model and returns the facility, so
                // the saved file holds what is on screen.
                Facility facility = ApplicationViewModel.FacilityViewModel.Pull();

                // The extension is enforced only for the file being written; the path stored on
                // the view model is not changed here.
                filePath = MassCalculatorProjectsDescriptor.EnsureCorrectExtension(filePath);

                persister.Save(facility, filePath);

                // Reached only after Save succeeds. On an IO error the tracker stays modified, so
                // a later close still asks to save.
                ModificationTracker.Instance.ResetModified();
            }
            catch (System.IO.IOException ex)
            {
                Signaller.Error(ex).Show(mainWindow);
            }
        }

        private void OnModelChanged(ModelChangedMessage message)
        {
            // Any model-changed message marks the facility as unsaved; its payload is not read.
            ModificationTracker.Instance.MarkModified();
        }

        /// <summary>
        /// Static and shared: supplies the filter and default extension for both file dialogs, and
        /// the extension check in Persist.
        /// </summary>
        private static readonly FileSetDescriptor MassCalculatorProjectsDescriptor
            = new FileSetDescriptor(".fcl", "Проекты расчета массы");

        /// <summary>
        /// The selected tree node, read by every Can* property and by Insert, Delete and Edit.
        /// </summary>
        private ViewModelBase currentViewModel;
        private readonly Window mainWindow;
        private readonly Common.RecentFileList recentFileList;
        private readonly CalculationController calculationController;
        private readonly FacilityPersister persister;

        /// <summary>
        /// Supplies the zone dialog with the concentration reference for one agent. The lookup runs
        /// once in the constructor, and GetReference returns that same object every time.
        /// </summary>
        private class ReferenceProvider : Tornevel.Domain.References.IReferenceProvider<string, double>
        {
            public ReferenceProvider(FireFightingAgent agent)
            {
                this.reference = Tornevel.Domain.References.ReferenceEnvironment.Instance.ReferenceDirectory.ConcentrationReference.AgentConcentrations[agent];
            }

            public Domain.References.AbstractReference<string, double> GetReference()
            {
                return this.reference;
            }

            private Domain.References.StringToDoubleReference reference;
        }

        #endregion
    }
}
