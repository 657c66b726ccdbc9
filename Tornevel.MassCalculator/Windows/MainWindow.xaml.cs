/*
 * Main window code. It builds one ApplicationViewModel as the DataContext and shares it with the
 * calculation, facility and user-action controllers. Selecting a tree node passes its view model
 * to the facility controller and swaps the property panel. Tree drag and drop moves a room onto a
 * centralized installation or back to the facility, and reorders modular installations among
 * installations. On load it subscribes user actions, opens any startup file and checks
 * registration, which may close the window. Closing is allowed only when the user-action
 * controller agrees to close the facility.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Tornevel.Domain.Model.Input;
using Tornevel.Domain.References;
using Tornevel.Domain.Registration;
using Tornevel.MassCalculator.Controllers;
using Tornevel.MassCalculator.ViewModel;
using Tornevel.UI.Splash;
using GalaSoft.MvvmLight;
using Microsoft.Windows.Controls;
using Common;

namespace Tornevel.MassCalculator.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private UserActionController userActionController;
        private ApplicationViewModel applicationViewModel;
        private FacilityController facilityController;
        private CalculationController calculationController;
        private Point startDragPosition;
        
        public MainWindow()
        {
            InitializeComponent();
            applicationViewModel = new ApplicationViewModel();
            DataContext = applicationViewModel;
            // The calculation controller gets the window and both grids. It is created first
            // because the facility controller takes it as an argument.
            calculationController = new CalculationController(this, grid, gridReserve);
            calculationController.ApplicationViewModel = applicationViewModel;
            calculationController.Subscribe();
            facilityController = new FacilityController(this, calculationController, recentFileList);
            facilityController.ApplicationViewModel = applicationViewModel;
            facilityController.Subscribe();

            // Built here, but its Subscribe call waits until Window_Loaded.
            userActionController = new UserActionController(CommandBindings, facilityController, calculationController);
            
            recentFileList.MenuClick += (s, e) => OpenFile(e.Filepath);
            // Recent files are persisted under this registry key, and choosing one goes through
            // OpenFile.
            recentFileList.UseRegistryPersister("Software\\ExampleVendor\\Расчет массы\\RecentFiles");

            // The splash screen is closed once the window and its controllers exist.
            Splasher.CloseSplash();

            //Проверка на используемый разделитель целой и дробной части ("." или ",")
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
            {
                // When the culture uses another separator, such as a comma, the keypad decimal key
                // inside the grid is swallowed. It is replaced by a text input of the culture's
                // separator, so that key types a comma.
                grid.PreviewKeyDown += (sender, e) =>
                {
                    if (e.Key == Key.Decimal)
                    {
                        e.Handled = true;
                        // An empty separator raises nothing, but the key is still marked handled.
                        if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Length > 0)
                        {
                            Keyboard.FocusedElement.RaiseEvent(new TextCompositionEventArgs(InputManager.Current.PrimaryKeyboardDevice, new TextComposition(InputManager.Current, Keyboard.FocusedElement, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) { RoutedEvent = TextCompositionManager.TextInputEvent });
                        }
                    }
                };
            }
        }

        public IEnumerable<ModuleType> ModuleTypes
        {
            get
            {
                // Requires a loaded facility, since FacilityViewModel is dereferenced without a
                // null check; the list follows the currently chosen agent.
                FireFightingAgent firefightingAgent = applicationViewModel.FacilityViewModel.Conditions.FireFightingAgent;
                return ReferenceEnvironment.Instance.ReferenceDirectory.FillRatioReference.GetCompatibleModules(firefightingAgent);
            }
        }

        /// <summary>
        /// Chooses the property panel by the view model's runtime type; null or any other type
        /// shows the stub panel.
        /// </summary>
        private void ShowObjectProperties(DomainViewModel viewModel)
        {
            if (viewModel is FacilityViewModel)
            {
                SetContentPanel(viewModel, "facilityPanel");
            }
            else if (viewModel is InstallationViewModel)
            {
                SetContentPanel(viewModel, "installationPanel");
            }
            else if (viewModel is RoomViewModel)
            {
                SetContentPanel(viewModel, "roomPanel");
            }
            else if (viewModel is ZoneViewModel)
            {
                SetContentPanel(viewModel, "zonePanel");
            }
            else
            {
                UserControl stub = (UserControl)FindResource("stubPanel");
                contentPanel.Content = stub;
            }
        }

        private void SetContentPanel(DomainViewModel viewModel, string resourceName)
        {
            // The panel resource gets the node as its DataContext before it is placed in
            // contentPanel.
            UserControl panel = (UserControl)FindResource(resourceName);
            panel.DataContext = viewModel;
            contentPanel.Content = panel;
        }

        private void OpenFile(string filepath)
        {
            facilityController.OpenRecentFacility(filepath);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // User actions are subscribed only once the window has loaded, and the stub panel is
            // shown because nothing is selected yet.
            userActionController.Subscribe();
            ShowObjectProperties(null);
           
            // A path passed at startup through the application properties is opened like a recent
            // file.
            if (Application.Current.Properties["StartupFilePath"] != null)
            {
               string filepath = Application.Current.Properties["StartupFilePath"].ToString();
               OpenFile(filepath);
            }
            
            //Проверка регистрации
            switch (RegistrationInfo.Instance.Status)
            {
                // Load or signature errors show an error and close the window without offering
                // registration.
                case RegistrationInfoStatus.PcNumberError:
                case RegistrationInfoStatus.SignVerifyError:

                    //ошибка загрузки примени данных о регистрации -> закрыть приложение
                    MessageBox.Show(this, "Не удалось загрузить данные о регистрации!", "Ошибка проверки регистрации", MessageBoxButton.OK, MessageBoxImage.Error);
                    Close();

                    break;

                case RegistrationInfoStatus.NotLoad:
                case RegistrationInfoStatus.NotRegistered:
                default:
                    // Any other status rechecks registration. If that fails, the modal
                    // registration dialog is shown and the check repeated. The window closes only
                    // when still unregistered and the trial has ended, so an unregistered user
                    // within the trial keeps working.
                    if (!RegistrationClass.CheckRegistration())
                    {
                        Tornevel.UI.Shared.Windows.RegistrationInfo rw = new Tornevel.UI.Shared.Windows.RegistrationInfo();
                        rw.Owner = this;
                        rw.ShowDialog();
                        if (!RegistrationClass.CheckRegistration())
                        {
                            //если регистрации нет - закрываем прогу
                            if (RegistrationClass.IsTrialDaysOver)
                                Close();
                        }
                    }

                    break;
            }
        }

        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The new selection reaches the facility controller before the panel switches. A null
            // selection passes the cast and shows the stub, while a non-DomainViewModel item makes
            // the cast throw.
            ViewModelBase viewModel = e.NewValue as ViewModelBase;
            facilityController.ChangeCurrentViewModel(viewModel);
            ShowObjectProperties((DomainViewModel)viewModel);
        }

        private void OnTreeViewPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                // Right-clicking moves focus to the clicked item; sender is null-checked in case
                // it is not a TreeViewItem.
                item.Focus();
            }
        }

        private void OnTreeViewPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Recorded relative to the tree, as the move handler reads it, so the two are
            // comparable for the drag threshold.
            startDragPosition = e.GetPosition(treeView);
        }

        private void OnTreeViewPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            Point mousePosition = e.GetPosition(treeView);
            Vector diff = mousePosition - startDragPosition;

            // A drag begins once the pointer moves past the system drag distance on either axis.
            // For example, with a 4-pixel threshold, moving 5 pixels right and 0 down starts it.
            if ((Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance) || 
                (Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                //Только для помещения и модульных установок!!!
                DomainViewModel draggedObj = (DomainViewModel)treeView.SelectedItem;

                // The dragged object is the tree's selected item, not necessarily the one under
                // the pointer. Rooms travel under the DomainViewModel key and modular
                // installations under their own type key, which the drag handlers test to tell
                // them apart. Other node types start no drag.
                if (draggedObj is RoomViewModel)
                {
                    DataObject data = new DataObject(typeof(DomainViewModel), draggedObj);
                    DragDrop.DoDragDrop(treeView, data, DragDropEffects.Move);
                }
                else if (draggedObj is ModularInstallationViewModel)
                {
                    DataObject data = new DataObject(typeof(ModularInstallationViewModel), draggedObj);
                    DragDrop.DoDragDrop(treeView, data, DragDropEffects.Move);
                }
            }
        }

        private void OnTreeViewPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return, Insert and Delete run the Edit, Insert and Delete commands with the window
            // as target and return focus to the tree. Any other key stays unhandled for normal
            // tree navigation.
            e.Handled = true;
            if (e.Key == Key.Return)
            {
                CommandLibrary.Edit.Execute(null, this);
                treeView.Focus();
            }
            else if (e.Key == Key.Insert)
            {
                CommandLibrary.Insert.Execute(null, this);
                treeView.Focus();
            }
            else if (e.Key == Key.Delete)
            {
                CommandLibrary.Delete.Execute(null, this);
                treeView.Focus();
            }
            else
            {
                e.Handled = false;
            }
        }

        private void OnTreeViewDragEnter(object sender, DragEventArgs e)
        {
            // Shows None when nothing is stored under the DomainViewModel key or when the event's
            // source is the element handling it. Modular installation drags also land here with
            // None, and DragOver then sets the effect.
            if (!e.Data.GetDataPresent(typeof(DomainViewModel)) ||
                sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Depth-first search for the TreeViewItem whose DataContext is the given item, starting at
        /// container and returning null if none matches. Templates are applied, and layout is
        /// forced when no ItemsPresenter exists yet, so child containers are generated before they
        /// are searched.
        /// </summary>
        private TreeViewItem GetTreeViewItem(ItemsControl container, object item)
        {
            if (container != null)
            {
                if (container.DataContext == item)
                {
                    return container as TreeViewItem;
                }
                container.ApplyTemplate();
                ItemsPresenter itemsPresenter = (ItemsPresenter)container.Template.FindName("ItemsHost", container);
                if (itemsPresenter != null)
                {
                    itemsPresenter.ApplyTemplate();
                }
                else
                {
                    itemsPresenter = FindVisualChild<ItemsPresenter>(container);
                    if (itemsPresenter == null)
                    {
                        container.UpdateLayout();

                        itemsPresenter = FindVisualChild<ItemsPresenter>(container);
                    }
                }
                // The presenter's first visual child is taken as the panel hosting the item
                // containers.
                Panel itemsHostPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
                var children = itemsHostPanel.Children;

                MyVirtualizingStackPanel virtualizingPanel = itemsHostPanel as MyVirtualizingStackPanel;
                for (int i = 0, count = container.Items.Count; i < count; i++)
                {
                    TreeViewItem subContainer;
                    if (virtualizingPanel != null)
                    {
                        // With the virtualizing panel, each index is scrolled into view first so
                        // its container is generated. Otherwise unrealized containers come back
                        // null and their subtrees are skipped.
                        virtualizingPanel.BringIntoView(i);
                        subContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);
                    }
                    else
                    {
                        subContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);
                    }
                    if (subContainer != null)
                    {
                        // Search the next level for the object.
                        TreeViewItem resultContainer = GetTreeViewItem(subContainer, item);
                        if (resultContainer != null)
                        {
                            return resultContainer;
                        }
                    }
                }
            }
            return null;
        }

        private T FindVisualChild<T>(Visual visual) where T : Visual
        {
            // Pre-order depth-first: each child is tested before its own descendants and before
            // later siblings, and the first match in that order is returned, or null.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual child = (Visual)VisualTreeHelper.GetChild(visual, i);
                if (child != null)
                {
                    T correctlyTyped = child as T;
                    if (correctlyTyped != null)
                    {
                        return correctlyTyped;
                    }
                    T descendent = FindVisualChild<T>(child);
                    if (descendent != null)
                    {
                        return descendent;
                    }
                }
            }
            return null;
        }

        private void OnTreeViewDrop(object sender, DragEventArgs e)
        {
            // Effects start as None and the event is marked handled; only the branches below
            // change the model.
            e.Effects = DragDropEffects.None;
            e.Handled = true;
            TreeViewItem container = GetNearestContainer(e.OriginalSource as UIElement);

            if (e.Data.GetData(typeof(ModularInstallationViewModel)) != null &&
                container != null && container.DataContext != null)
            {
                ModularInstallationViewModel draggedItem = (ModularInstallationViewModel)
                    e.Data.GetData(typeof(ModularInstallationViewModel));
                DomainViewModel dropTarget = (DomainViewModel)container.DataContext;

                if (dropTarget is InstallationViewModel)
                {
                    // The facility is the tree's only root, and the dragged installation takes the
                    // drop target's old index. With [A, B, C], dropping C on A gives index 0 and
                    // [C, A, B]. Dropping A on C gives index 2, and after A is removed it is
                    // inserted at the end, giving [B, C, A].
                    int newIndex = applicationViewModel.TreeCollection[0].Installations.IndexOf(dropTarget as InstallationViewModel);
                    applicationViewModel.TreeCollection[0].Installations.Remove(draggedItem);
                    applicationViewModel.TreeCollection[0].Installations.Insert(newIndex, draggedItem);
                    // The controller is told the new position, the moved node is expanded, and the
                    // change is marked as unsaved.
                    facilityController.ReplaceInstallationPosition(draggedItem, newIndex);
                    GetTreeViewItem(treeView, draggedItem).IsExpanded = true;

                    ModificationTracker.Instance.MarkModified();
                }
            }

            else if (container != null)
            {
                // Otherwise the payload is treated as a room. A centralized installation target
                // moves it there, a facility target extracts it to the facility, and any other
                // target does nothing.
                DomainViewModel dropTarget = (DomainViewModel)container.DataContext;
                RoomViewModel room = (RoomViewModel)e.Data.GetData(typeof(DomainViewModel));

                if (dropTarget is CentralizedInstallationViewModel)
                {
                    CentralizedInstallationViewModel inst = (CentralizedInstallationViewModel)dropTarget;
                    facilityController.MoveRoom(room, inst);
                }

                if (dropTarget is FacilityViewModel)
                {
                    facilityController.ExtractRoom(room);
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree from the hit element to the first TreeViewItem. It returns null
        /// when the root is reached or a parent is not a UIElement.
        /// </summary>
        private TreeViewItem GetNearestContainer(UIElement element)
        {
            TreeViewItem container = element as TreeViewItem;
            while ((container == null) && (element != null))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                container = element as TreeViewItem;
            }
            return container;
        }

        private bool CheckDropTarget(DomainViewModel sourceItem, DomainViewModel targetItem)
        {
            // Only a room may be dropped, and only on a centralized installation or the facility.
            return sourceItem is RoomViewModel &&
                (targetItem is CentralizedInstallationViewModel || targetItem is FacilityViewModel);
        }

        private void OnTreeViewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            DomainViewModel sourceItem = (DomainViewModel)e.Data.GetData(typeof(DomainViewModel));
            // A modular installation payload shows Move over any node; the drop handler then acts
            // only when the target is an installation.
            if (e.Data.GetData(typeof(ModularInstallationViewModel)) != null)
            {
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                // Room payloads show Move only over a node that CheckDropTarget accepts.
                TreeViewItem container = GetNearestContainer(e.OriginalSource as UIElement);
                if (container != null && sourceItem != null)
                {
                    DomainViewModel targetItem = container.DataContext as DomainViewModel;
                    if (targetItem != null && CheckDropTarget(sourceItem, targetItem))
                    {
                        e.Effects = DragDropEffects.Move;
                    }
                }
            }
            e.Handled = true;
        }

        private void GridOnBeginningEdit(object sender, Microsoft.Windows.Controls.DataGridBeginningEditEventArgs e)
        {
            GridRowViewModel row = (GridRowViewModel)((FrameworkElement)e.Row).DataContext;
            // Editing is refused for rows whose module type cannot be changed.
            e.Cancel = !row.CanChangeModuleType;
        }

        private void ClosePopupButtonOnClick(object sender, RoutedEventArgs e)
        {
            applicationViewModel.IsPopupVisible = false;
        }

        private void TextBlockOnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The status text reopens the popup only while IsOk is false.
            if (!applicationViewModel.IsOk)
            {
                applicationViewModel.IsPopupVisible = true;
            }
        }

        private void WindowOnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Check for unsaved changes
            e.Cancel = !userActionController.CloseFacilityOnQuit();
        }

        /// <summary>
        /// Exposes the protected BringIndexIntoView, so GetTreeViewItem can generate containers for
        /// tree levels hosted by this panel type.
        /// </summary>
        public class MyVirtualizingStackPanel : VirtualizingStackPanel
        {
            public void BringIntoView(int index)
            {
                this.BringIndexIntoView(index);
            }
        }
    }
}
