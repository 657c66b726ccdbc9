/*
 * Contract that turns a VolumeViewModel into a domain Volume object.
 */
using Tornevel.Domain.Model.Input;

namespace Tornevel.UI.Shared.ViewModel
{
    interface IVolumeFactory
    {
        Volume CreateVolume(VolumeViewModel viewModel);
    }
}
