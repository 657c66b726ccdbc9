/*
 * Routes WPF commands to the facility and calculation controllers. The constructor receives the
 * binding collection it will fill, and Subscribe adds one binding per command. Each binding pairs
 * an executed handler with an optional can-execute handler, which copies a controller flag into
 * CanExecute. Nothing is wired until Subscribe runs, and each call adds a fresh set of bindings,
 * so calling it twice gives duplicates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using CuttingEdge.Conditions;
using Condition = CuttingEdge.Conditions.Condition;
using Tornevel.MassCalculator.Windows;

namespace Tornevel.MassCalculator.Controllers
{
    public class UserActionController
    {
        private readonly CommandBindingCollection commandBindings;
        private readonly FacilityController facilityController;
        private readonly CalculationController calculationController;

        public UserActionController(
            CommandBindingCollection commandBindings,
            FacilityController facilityController,
            CalculationController calculationController)
        {
            // CuttingEdge.Conditions throws ArgumentNullException here, so a controller built this
            // way never holds null collaborators.
            Condition.Requires(commandBindings, "commandBindings").IsNotNull();
            Condition.Requires(facilityController, "facilityController").IsNotNull();
            Condition.Requires(calculationController, "calculationController").IsNotNull();

            this.commandBindings = commandBindings;
            this.facilityController = facilityController;
            this.calculationController = calculationController;
        }

        public void Subscribe()
        {
            foreach (var commandBinding in CreateCommandBindings())
            {
                commandBindings.Add(commandBinding);
            }
        }

        /// <summary>
        /// Returns FacilityController.CloseFacility's result unchanged; apart from its name it does
        /// nothing specific to quitting.
        /// </summary>
        public bool CloseFacilityOnQuit()
        {
            return facilityController.CloseFacility();
        }

        private IEnumerable<CommandBinding> CreateCommandBindings()
        {
            // Save and SaveAs share CanSaveFacility, so they are enabled and disabled together.
            // New, Open, ConvertToCentralized, Quit, Edit, Insert, Delete, ShowUserManual and
            // ShowAbout have no can-execute handler, so WPF treats them as always enabled.
            return new List<CommandBinding>
            {
                new CommandBinding(
                    ApplicationCommands.New,
                    OnNewFacilityExecuted),

                new CommandBinding(
                    ApplicationCommands.Open,
                    OnOpenFacilityExecuted),

                new CommandBinding(
                    ApplicationCommands.Save, 
                    OnSaveFacilityExecuted,
                    CanSaveFacility),

                new CommandBinding(
                    ApplicationCommands.SaveAs, 
                    OnSaveAsFacilityExecuted,
                    CanSaveFacility),

                new CommandBinding(
                    CommandLibrary.AddRoom, 
                    OnAddRoomExecuted,
                    CanAddRoom),

                new CommandBinding(
                    CommandLibrary.RemoveRoom, 
                    OnRemoveRoomExecuted,
                    CanRemoveRoom),

                new CommandBinding(
                    CommandLibrary.AddZone, 
                    OnAddZoneExecuted,
                    CanAddZone),

                new CommandBinding(
                    CommandLibrary.RemoveZone, 
                    OnRemoveZoneExecuted,
                    CanRemoveZone),

                new CommandBinding(
                    CommandLibrary.ConvertToCentralized, 
                    OnConvertToCentralizedExecuted),

                new CommandBinding(
                    CommandLibrary.Quit, 
                    OnQuitExecuted),

                new CommandBinding(
                    CommandLibrary.Edit,
                    OnEditExecuted),

                new CommandBinding(
                    CommandLibrary.Insert,
                    OnInsertExecuted),

                new CommandBinding(
                    CommandLibrary.Delete,
                    OnDeleteExecuted),

                new CommandBinding(
                    CommandLibrary.Calculate, 
                    OnCalculateExecuted,
                    CanCalculate),

                new CommandBinding(
                    CommandLibrary.Report, 
                    OnShowReportExecuted,
                    CanShowReport),

                new CommandBinding(
                    CommandLibrary.ShowUserManual,
                    OnShowUserManualExecuted),

                new CommandBinding(
                    CommandLibrary.ShowAbout,
                    OnShowAboutExecuted)
            };
        }

        private void OnNewFacilityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.NewFacility();
        }

        private void OnOpenFacilityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.OpenFacility();
        }

        private void OnSaveFacilityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.SaveFacility();
        }

        private void OnSaveAsFacilityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.SaveFacilityAs();
        }

        private void OnAddRoomExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.AddRoom();
        }

        private void OnRemoveRoomExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.RemoveRoom();
        }

        private void OnAddZoneExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.AddZone();
        }

        private void OnRemoveZoneExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.RemoveZone();
        }

        private void OnConvertToCentralizedExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.ConvertToCentralized();
        }

        private void OnCalculateExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            calculationController.Calculate();
        }

        private void OnShowReportExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            calculationController.ShowReport();
        }

        /// <summary>
        /// The sender is the element that owns the binding collection. If that element is not a
        /// Window, Quit silently does nothing; otherwise the normal Close path runs, including any
        /// Closing handlers on that window.
        /// </summary>
        private void OnQuitExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var window = sender as Window;

            if (window != null)
                window.Close();
        }

        private void OnCloseFacilityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.CloseFacility();
        }

        private void OnShowUserManualExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Resolved against the application base directory rather than the working directory,
            // so launching from another folder still finds the manual.
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                           @"Manual\MassCalculatorUserManual.pdf");

            // A document path is handed to the shell's associated viewer. A missing file or a
            // missing viewer throws, and nothing here catches it.
            Process.Start(fileName);
        }

        /// <summary>
        /// The command parameter, such as the DataContext that FacilityPanel passes, is ignored;
        /// FacilityController.Edit decides for itself what to edit.
        /// </summary>
        private void OnEditExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.Edit();
        }

        private void OnInsertExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.Insert();
        }

        private void OnDeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            facilityController.Delete();
        }

        private void OnShowAboutExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // ShowDialog blocks until the About window closes, and no owner window is set.
            var about = new About();
            about.ShowDialog();
        }

        /// <summary>
        /// WPF calls these handlers whenever it requeries commands, so a change in a controller
        /// flag shows in the UI only after the next requery.
        /// </summary>
        private void CanAddRoom(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = facilityController.CanAddRoom;
        }

        private void CanRemoveRoom(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = facilityController.CanRemoveRoom;
        }

        private void CanAddZone(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = facilityController.CanAddZone;
        }

        private void CanRemoveZone(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = facilityController.CanRemoveZone;
        }

        private void CanSaveFacility(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = facilityController.CanSaveFacility;
        }

        private void CanCalculate(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = calculationController.CanCalculate;
        }

        private void CanShowReport(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = calculationController.CanShowReport;
        }
    }
}
