using System.Linq;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.Model.Output;
using Tornevel.MassCalculator.Kernel;
using Xunit;

namespace Tornevel.Tests
{
    public class CalculationTests : TestFacility
    {
        /// <summary>
        /// Freon 125: P0 = 5.208, C = 9.8 % (C/(100-C) = 0.10865), K1 = 1.05, one kilogram left in
        /// each module, fill ratio 0.9. Modular room at 20 °C (P1 = P0): zone 5x4x3 with 0.1 m2
        /// opening, K2 = 0.4 * 0.1/60 * 10 s * sqrt(3) = 0.011547, 34.342 kg; zone 4x3x3 sealed,
        /// 20.370 kg; 54.71 kg. The solver picks 100 L (one module, as 80 L, at the lower load).
        /// Pipe waste 0.1 m3 * 5.208*0.6/0.1/2 = 1.5624 kg, so 1.05 * (54.71 + 1.5624 + 1) =
        /// 60.136 kg, rounded up to 61 kg in one module.
        /// Centralized rooms (15 s): 10x5x3 at 20 °C, 84.88 kg; 4x4x3 at 10 °C (P1 = P0*293/283)
        /// with 0.01 m3 of pipe, 28.12 kg. The solver picks 100 L for the larger room: two modules
        /// of 48 kg there, one of 33 kg in the other; the installation takes 2 x 48 = 96 kg.
        /// </summary>
        [Fact]
        public void CalculatesModularAndCentralizedInstallations()
        {
            Facility facility = CreateFacility();

            FacilityMassCalculationResult result = new DefaultFacilityMassCalculator().Calculate(facility);

            Assert.Equal(5.208, result.P0);
            Assert.Equal(3, result.RoomResults.Count);

            InstallationMassCalculationResult modular = result.InstallationResults.ElementAt(0);
            Assert.Equal("МГП-100", modular.Installation.ModuleType.TypeName);
            Assert.Equal(54.71, modular.MassParameters.EssentialMassKilos);
            Assert.Equal(60.136, modular.MassParameters.CalculatedMassKilos, 3);
            Assert.Equal(1.5624, modular.MassParameters.TotalPipeWasteMassKilos, 5);
            Assert.Equal(1, modular.MassParameters.ModulesCount);
            Assert.Equal(61, modular.MassParameters.TotalMassKilos);
            Assert.Equal(0.61, modular.MassParameters.CalculatedModuleLoadCoefficient);

            InstallationMassCalculationResult centralized = result.InstallationResults.ElementAt(1);
            Assert.Equal("МГП-100", centralized.Installation.ModuleType.TypeName);
            RoomMassCalculationResult warm = centralized.RoomResults.ElementAt(0);
            RoomMassCalculationResult cold = centralized.RoomResults.ElementAt(1);
            Assert.Equal(84.88, warm.MassParameters.EssentialMassKilos);
            Assert.Equal(2, warm.MassParameters.ModulesCount);
            Assert.Equal(48, warm.MassParameters.RoundedModuleLoadKilos);
            Assert.Equal(28.12, cold.MassParameters.EssentialMassKilos);
            Assert.Equal(5.208 * 293 / 283, cold.P1, 10);
            Assert.Equal(1, cold.MassParameters.ModulesCount);
            Assert.Equal(33, cold.MassParameters.RoundedModuleLoadKilos);
            Assert.Equal(96, centralized.MassParameters.TotalMassKilos);
            Assert.Equal(0.9, centralized.MassParameters.NominalModuleLoadCoefficient);
        }
    }
}
