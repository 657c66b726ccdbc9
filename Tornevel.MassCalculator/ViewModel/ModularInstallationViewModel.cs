/*
 * Modular installation view model: it supplies the type label shown to the user and creates new
 * installations as ModularInstallation for the current installation's facility.
 */
using Tornevel.Domain.Model.Input;

namespace Tornevel.MassCalculator.ViewModel
{
	/// <summary>
	/// Для панели "Модульная установка"
	/// </summary>
	public class ModularInstallationViewModel : InstallationViewModel
	{
		public ModularInstallationViewModel(ModularInstallation installation) 
			: base(installation)
		{
		}

		public override string InstallationType
		{
			get { return "Модульная"; }
		}

		protected override Installation CreateInstallation()
		{
			return new ModularInstallation(this.Installation.Facility);
		}
	}
}
