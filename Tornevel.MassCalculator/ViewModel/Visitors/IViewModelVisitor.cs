/*
 * Visitor contract with one callback each for facility, installation, room and zone view models.
 */
namespace Tornevel.MassCalculator.ViewModel.Visitors
{
    public interface IViewModelVisitor
    {
        void VisitFacility(FacilityViewModel viewModel);
        void VisitInstallation(InstallationViewModel viewModel);
        void VisitRoom(RoomViewModel viewModel);
        void VisitZone(ZoneViewModel viewModel);
    }
}
