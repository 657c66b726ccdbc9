/*
 * Runs the mass calculation for the facility held by ApplicationViewModel and shows the results in
 * two WPF data grids. Calculate pulls the facility from the view model and validates it. If any
 * check fails, it stops with an error dialog. Otherwise it computes results, writes zone, room and
 * installation outputs back onto the model objects, and rebuilds the main and reserve row
 * collections. The most recent result is kept so ShowReport can pass it to a Stimulsoft report
 * loaded from an embedded resource. After Subscribe, model-change and module-type-reset messages
 * clear the results, so ApplicationViewModel must be assigned before any of these members run.
 */
namespace Tornevel.MassCalculator.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using CuttingEdge.Conditions;
    using Condition = CuttingEdge.Conditions.Condition;
    using Domain.Model;
    using Domain.Model.Input;
    using Domain.Model.Output;
    using Domain.Registration;
    using Kernel;
    using Messages;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Windows.Controls;
    using Stimulsoft.Report;
    using UI.Shared;
    using ViewModel;

    public class CalculationController
    {
        /// <summary>
        /// Manifest resource name of the report template; GetManifestResourceStream returns null
        /// when no embedded resource has exactly this name.
        /// </summary>
        private const string ReportResourcePath = "Tornevel.MassCalculator.Resources.MassReport.mrt";

        private readonly Window mainWindow;

        /// <summary>
        /// Only mainWindow and dataGrid are null-checked; dataGridReserve is stored as given and is
        /// dereferenced at the end of Calculate and in ClearResults.
        /// </summary>
        private readonly DataGrid dataGrid;
        private readonly DataGrid dataGridReserve;

        /// <summary>
        /// Both row collections are created once and then only cleared and refilled, so the main
        /// grid can stay bound to the same instance across calculations.
        /// </summary>
        private readonly ICollection<GridRowViewModel> gridRows;
        private readonly ICollection<GridReserveViewModel> gridReserveRows;

        /// <summary>
        /// Holds the result of the last successful Calculate; it is null before the first one and
        /// after ClearResults, and CanShowReport depends on that.
        /// </summary>
        private FacilityMassCalculationResult lastResult;

        /// <summary>
        /// ApplicationViewModel is not a constructor argument, so it has to be set through its
        /// property before CanCalculate, Calculate, ClearResults or the message handlers are used.
        /// </summary>
        public CalculationController(Window mainWindow, DataGrid dataGrid, DataGrid dataGridReserve)
        {
            Condition.Requires(mainWindow, "mainWindow").IsNotNull();
            Condition.Requires(dataGrid, "dataGrid").IsNotNull();
            this.mainWindow = mainWindow;
            this.dataGrid = dataGrid;
            this.dataGridReserve = dataGridReserve;
            this.gridRows = new ObservableCollection<GridRowViewModel>();
            this.gridReserveRows = new ObservableCollection<GridReserveViewModel>();
        }

        /// <summary>
        /// True only when the view model holds a facility view model with a facility and at least
        /// one installation.
        /// </summary>
        public bool CanCalculate
        {
            get
            {
                if (this.ApplicationViewModel.FacilityViewModel == null)
                    return false;
                if (ApplicationViewModel.FacilityViewModel.Facility == null)
                    return false;
                return ApplicationViewModel.FacilityViewModel.Installations.Count > 0;
            }
        }

        /// <summary>
        /// Because ClearResults nulls lastResult, any model change disables the report until
        /// Calculate succeeds again.
        /// </summary>
        public bool CanShowReport
        {
            get { return this.CanCalculate && this.lastResult != null; }
        }

        public ApplicationViewModel ApplicationViewModel { get; set; }

        public void ClearResults()
        {
            this.lastResult = null;
            // Validation state is reset together with the results, so the view no longer shows the
            // outcome of an earlier run.
            this.ApplicationViewModel.IsOk = true;
            this.gridRows.Clear();
            this.gridReserveRows.Clear();
            this.dataGridReserve.ItemsSource = null;
        }

        public void Calculate()
        {
            var facility = this.ApplicationViewModel.FacilityViewModel.Pull();

            var massValidator = new DefaultMassValidator();
            IEnumerable<CheckupResult> checks = massValidator.ValidateFacility(facility);

            // IsOk becomes false when at least one check is invalid, and RefreshErrors then lists
            // every returned check, valid or not.
            this.ApplicationViewModel.IsOk = !checks.Any(c => !c.IsValid);
            this.RefreshErrors(checks);

            // On failure the method returns before touching lastResult or the row collections, so
            // the previous results stay in place.
            if (!this.ApplicationViewModel.IsOk)
            {
                Signaller.Error("Описание объекта содержит некорретные данные. Невозможно выполнить расчет массы." + Environment.NewLine + "Подробности о найденных ошибках можно посмотреть в строке состояния приложения.")
                    .Show(this.mainWindow);
                return;
            }

            var massCalculator = new DefaultFacilityMassCalculator();

            this.lastResult = massCalculator.Calculate(facility);
            // Model outputs are written before the grid rows are rebuilt from the same result.
            this.UpdateMassCalculationOutputs(this.lastResult);
            this.gridRows.Clear();

            // A modular installation gives one row built from its first room with
            // installation-level parameters. A centralized installation gives one row per room
            // result, then a trailing row with no room that holds the installation-level module
            // parameters. For example, two rooms give three rows. Other installation types add no
            // row.
            foreach (var installationResult in this.lastResult.InstallationResults)
            {
                var installation = installationResult.Installation;
                if (installation is ModularInstallation)
                {
                    // First throws if the modular installation has no rooms.
                    var room = installation.Rooms.First();
                    var newRow = CreateRow(this.gridRows, installation, room);
                    newRow.Name = room.Name;
                    newRow.Volume = AggregateVolume(room);

                    ExtractMassParametersForModularInstallation(newRow, installationResult.MassParameters);
                }
                else if (installation is CentralizedInstallation)
                {
                    foreach (var roomResult in installationResult.RoomResults)
                    {
                        var room = roomResult.Room;
                        var newRow = CreateRow(this.gridRows, installation, room);
                        newRow.Name = room.Name;
                        newRow.Volume = AggregateVolume(room);
                        ExtractMassParametersForCentralizedInstallation(newRow, roomResult.MassParameters);
                    }

                    var lastRow = CreateRow(this.gridRows, installation);
                    ExtractModuleMassParameters(lastRow, installationResult.MassParameters);
                }
            }

            this.gridReserveRows.Clear();

            // Only modular installations add reserve rows, and AddReserveRow merges rows that
            // share a module type name.
            foreach (var installationResult in this.lastResult.InstallationResults)
            {
                var installation = installationResult.Installation;
                if (installation is ModularInstallation)
                {
                    var reserveRow = new GridReserveViewModel();
                    reserveRow.ModuleType = installation.ModuleType;
                    reserveRow.ModulesCount = installationResult.MassParameters.ModulesCount;
                    reserveRow.CalculatedLoad = installationResult.MassParameters.RoundedModuleLoadKilos;
                    AddReserveRow(this.gridReserveRows, reserveRow);
                }
            }

            this.dataGrid.ItemsSource = this.gridRows;
            // The reserve grid gets a sorted LINQ view, not the collection itself, so rows added
            // later only appear after the next Calculate; ClearResults unbinds it.
            this.dataGridReserve.ItemsSource = this.gridReserveRows.OrderBy(x => x.ModuleType.Volume).ThenBy(x => x.CalculatedLoad);
        }

        /// <summary>
        /// The row is added to the collection before it is returned, so callers fill in properties
        /// on a row that is already listed. A null installation or room is passed straight to the
        /// row view model, as for the trailing centralized row.
        /// </summary>
        private static GridRowViewModel CreateRow(ICollection<GridRowViewModel> collection, Installation installation = null, Room room = null)
        {
            var newRow = new GridRowViewModel(installation, room);
            collection.Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Merges by ModuleType.TypeName. The first matching row keeps the larger ModulesCount and
        /// the larger CalculatedLoad, each chosen independently, and TotalMass is their product.
        /// For example, an existing row with 3 modules at 40 kg merged with 5 modules at 35 kg
        /// becomes 5 modules at 40 kg with TotalMass 200.
        /// </summary>
        private static void AddReserveRow(ICollection<GridReserveViewModel> collection, GridReserveViewModel newRow)
        {
            var firstSimilar = collection.Where(x => x.ModuleType.TypeName == newRow.ModuleType.TypeName).FirstOrDefault();
            if (firstSimilar == null)
            {
                collection.Add(newRow);
                firstSimilar = newRow;
            }
            else
            {
                if (firstSimilar.ModulesCount < newRow.ModulesCount)
                {
                    firstSimilar.ModulesCount = newRow.ModulesCount;
                }

                if (firstSimilar.CalculatedLoad < newRow.CalculatedLoad)
                {
                    firstSimilar.CalculatedLoad = newRow.CalculatedLoad;
                }
            }

            firstSimilar.TotalMass = firstSimilar.CalculatedLoad * firstSimilar.ModulesCount;
        }

        /// <summary>
        /// Sums Volume.Value over the room's zones; a room without zones gives 0.
        /// </summary>
        private static double AggregateVolume(Room room)
        {
            return room.Zones.Sum(z => z.Volume.Value);
        }

        private static void ExtractMassParametersForModularInstallation(GridRowViewModel row, ProductionMassParameters massParams)
        {
            row.CalculatedMassKilos = massParams.CalculatedMassKilos;
            row.EssentialMassKilos = massParams.EssentialMassKilos;
            ExtractModuleMassParameters(row, massParams);
        }

        private static void ExtractMassParameters(GridRowViewModel row, ProductionMassParameters massParams)
        {
            row.CalculatedMassKilos = massParams.CalculatedMassKilos;
            row.EssentialMassKilos = massParams.EssentialMassKilos;
        }

        private static void ExtractMassParametersForCentralizedInstallation(GridRowViewModel row, ProductionMassParameters massParams)
        {
            row.CalculatedMassKilos = massParams.CalculatedMassKilos;
            row.EssentialMassKilos = massParams.EssentialMassKilos;
            ExtractModuleMassParameters(row, massParams);
        }

        private static void ExtractModuleMassParameters(GridRowViewModel row, ProductionMassParameters massParams)
        {
            var nominalLoadCoefficient = massParams.NominalModuleLoadCoefficient;
            // The displayed range runs from 0.44 of the nominal coefficient up to the nominal.
            // With a nominal of 1.0, the RestrictedDouble spans 0.44 to 1.0 and carries the
            // calculated coefficient.
            var minimalLoadCoefficient = 0.44 * nominalLoadCoefficient;

            row.CalculatedLoadCoefficient = new RestrictedDouble(minimalLoadCoefficient, nominalLoadCoefficient, massParams.CalculatedModuleLoadCoefficient);
            row.CalculatedModuleLoad = massParams.CalculatedModuleLoadKilos;
            row.ModulesCount = massParams.ModulesCount;
            row.RoundedModuleLoad = massParams.RoundedModuleLoadKilos;
            row.TotalMassKilos = massParams.TotalMassKilos;
        }

        /// <summary>
        /// Walks installation, room and zone results and stores outputs on the model objects
        /// themselves. Zones receive their essential mass, rooms their module count, and
        /// installations their module count, rounded load and load coefficient.
        /// </summary>
        private void UpdateMassCalculationOutputs(FacilityMassCalculationResult massCalculationResult)
        {
            foreach (var installationResult in massCalculationResult.InstallationResults)
            {
                foreach (var roomResult in installationResult.RoomResults)
                {
                    foreach (var zoneResult in roomResult.ZoneResults)
                    {
                        var zone = zoneResult.Zone;
                        zone.MassCalculationOutput = new ZoneMassCalculationOutput(zoneResult.EssentialMassKilos);
                    }

                    var room = roomResult.Room;
                    room.MassCalculationOutput = new RoomMassCalculationOutput(roomResult.MassParameters.ModulesCount);
                    // The pipe waste mass for a room is looked up in FacilityConditions by room
                    // identifier. It is copied both onto the room and into the room result's
                    // parameters, which the report later reads through lastResult.
                    room.PipeWasteMassKilos = FacilityConditions.PipeWasteMassKilosByRoom[room.Identifier];
                    roomResult.MassParameters.TotalPipeWasteMassKilos = FacilityConditions.PipeWasteMassKilosByRoom[room.Identifier];
                }

                var installation = installationResult.Installation;
                installation.MassCalculationOutput = new InstallationMassCalculationOutput(
                    installationResult.MassParameters.ModulesCount,
                    installationResult.MassParameters.RoundedModuleLoadKilos,
                    installationResult.MassParameters.CalculatedModuleLoadCoefficient);
            }

            // Панели результатов нужно обновить даже если масса не изменилась
            ModificationTracker.Instance.MarkModified();
        }

        /// <summary>
        /// Registers both handlers on the default MvvmLight messenger with this controller as
        /// recipient.
        /// </summary>
        public void Subscribe()
        {
            Messenger.Default.Register<ModelChangedMessage>(this, this.OnModelChanged);
            Messenger.Default.Register<ResetModuleTypeMessage>(this, this.OnResetModuleType);
        }

        /// <summary>
        /// Replaces the error list with one entry per check, holding the check's message and
        /// possible solution.
        /// </summary>
        private void RefreshErrors(IEnumerable<CheckupResult> checks)
        {
            this.ApplicationViewModel.Errors.Clear();
            foreach (var check in checks)
            {
                this.ApplicationViewModel.Errors.Add(new ErrorViewModel(check.Message, check.PossibleSolution));
            }
        }

        /// <summary>
        /// Needs a prior successful Calculate, as CanShowReport reports. The viewer options are
        /// global static settings that hide the save, open and e-mail buttons for every later
        /// viewer. CodeForCompany is set on the stored result before it is registered under the
        /// name MassResult used by the template.
        /// </summary>
        public void ShowReport()
        {
            StiOptions.Viewer.Windows.ShowSaveDocumentFileButton = false;
            StiOptions.Viewer.Windows.ShowOpenButton = false;
            StiOptions.Viewer.Windows.ShowSendEMailButton = false;
            var report = new StiReport();
            lastResult.CodeForCompany = RegistrationClass.HashCode;
            report.RegBusinessObject("MassResult", this.lastResult);

            // The resource stream is disposed when the using block ends, after ShowWithWpf has
            // been called.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ReportResourcePath))
            {
                report.Load(stream);
                report.ShowWithWpf(this.mainWindow, true);
            }
        }

        private void OnModelChanged(ModelChangedMessage message)
        {
            this.ClearResults();
        }

        /// <summary>
        /// Results are cleared first, then the module type is reset on the facility, which must be
        /// set in FacilityViewModel at that point.
        /// </summary>
        private void OnResetModuleType(ResetModuleTypeMessage message)
        {
            this.ClearResults();
            this.ApplicationViewModel.FacilityViewModel.Facility.ResetModuleType();
        }
    }
}
