/*
 * Root view model of the window. It holds the current facility, which the tree sees as the single
 * item of TreeCollection. It also holds the error list and an OK flag that shows or hides the
 * error popup.
 */
using System.Collections.ObjectModel;

using Tornevel.Domain.References;
using GalaSoft.MvvmLight;

namespace Tornevel.MassCalculator.ViewModel
{
    public class ApplicationViewModel : ViewModelBase
    {
        private FacilityViewModel facilityViewModel;
        private bool ok;
        private bool isPopupVisible;

        public ApplicationViewModel()
        {
            TreeCollection = new ObservableCollection<FacilityViewModel>();
            ok = true;
            Errors = new ObservableCollection<ErrorViewModel>();
        }

        public FacilityViewModel FacilityViewModel
        {
            get
            {
                return facilityViewModel;
            }
            set
            {
                // Assigning a facility replaces the tree's only root, and assigning null leaves
                // the tree empty. The setter bypasses Set, so no property-changed event is raised
                // for FacilityViewModel itself.
                facilityViewModel = value;
                TreeCollection.Clear();
                if (value != null)
                {
                    TreeCollection.Add(value);
                }
            }
        }

        public bool IsOk
        {
            get
            {
                return ok;
            }

            set
            {
                Set(() => IsOk, ref ok, value);
                // Setting IsOk to false opens the error popup, and setting it to true hides it.
                IsPopupVisible = !value;
            }
        }

        public bool IsPopupVisible
        {
            get
            {
                return isPopupVisible;
            }
            set
            {
                Set(() => IsPopupVisible, ref isPopupVisible, value);
            }
        }

        public ObservableCollection<ErrorViewModel> Errors
        {
            get;
            set;
        }

        public ObservableCollection<FacilityViewModel> TreeCollection
        {
            get;
            set;
        }
    }
}
