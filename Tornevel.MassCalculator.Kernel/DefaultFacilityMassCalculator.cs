/*
 * Computes the mass result for a whole facility by running one shared installation calculator over
 * each installation in turn and collecting each installation result into the facility result.
 */
using Tornevel.Domain;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.Model.Output;

namespace Tornevel.MassCalculator.Kernel
{
    public class DefaultFacilityMassCalculator : IFacilityMassCalculator
    {
        public FacilityMassCalculationResult Calculate(Facility facility)
        {
            FacilityMassCalculationResult result = new FacilityMassCalculationResult(facility);

            // Globals are built once here and handed down, so every installation and room uses the
            // same P0, which is also stored on the facility result.
            CalculationGlobals globals = CalculationGlobals.Create(facility.Conditions);
            result.P0 = globals.P0;
            DefaultInstallationMassCalculator installationCalculator
                = new DefaultInstallationMassCalculator(facility.Conditions, globals);
            InstallationMassCalculationResult installationResult;

            foreach (Installation installation in facility.Installations)
            {
                installationResult = installationCalculator.Calculate(installation);
                result.InstallationResults.Add(installationResult);
            }

            // Seal runs only after every installation result has been added.
            result.Seal();

            return result;
        }
    }
}
