/*
 * Specializes the installation view model for centralized installations. It supplies a fixed type
 * label, and its CreateInstallation builds a new CentralizedInstallation for the same facility as
 * the wrapped one.
 */
using Tornevel.Domain.Model.Input;
using Tornevel.MassCalculator.Controllers;
using Tornevel.MassCalculator.ViewModel.Visitors;

namespace Tornevel.MassCalculator.ViewModel
{
    public class CentralizedInstallationViewModel : InstallationViewModel
    {
        public CentralizedInstallationViewModel(CentralizedInstallation installation)
            : base(installation)
        {
        }

        public override string InstallationType
        {
            get
            {
                return "Централизованная";
            }
        }

        protected override Installation CreateInstallation()
        {
            return new CentralizedInstallation(Installation.Facility);
        }
    }
}
