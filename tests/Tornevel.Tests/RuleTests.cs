using System;
using System.Linq;
using Tornevel.Domain.Infrastructure;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.Model.Output;
using Tornevel.Domain.References;
using Tornevel.MassCalculator.Kernel;
using Xunit;

namespace Tornevel.Tests
{
    public class RuleTests : TestFacility
    {
        private static ReferenceDirectory References
        {
            get { return ReferenceEnvironment.Instance.ReferenceDirectory; }
        }

        [Fact]
        public void RangeReferenceMapsStrictlyOrToTheNearestRange()
        {
            Assert.Equal(0.96, References.AltitudeCoefficientReference.MapValue(450, strictlyCorrespond: true));
            Assert.Throws<ArgumentOutOfRangeException>(() => References.AltitudeCoefficientReference.MapValue(5000, true));
            Assert.Equal(0.63, References.AltitudeCoefficientReference.MapValue(5000, false));
            Assert.Equal(1, References.AltitudeCoefficientReference.MapValue(-10, false));
        }

        [Fact]
        public void ModuleTypesAreFoundByNameAndLargeOnesAreNotSuggested()
        {
            var agent = FireFightingAgent.Freon227ea;

            Assert.Equal(1.1, References.FillRatioReference.GetFillRatio(agent, new ModuleType("МГП-40", 40)));
            Assert.Throws<ArgumentException>(() => References.FillRatioReference.GetFillRatio(agent, new ModuleType("МГП-1", 1)));
            Assert.Contains(References.FillRatioReference.GetCompatibleModules(agent), m => m.Volume > 100);

            var solver = new ModuleTypeSolver(agent, 500, 0, 1.05, 1);
            solver.Solve();
            Assert.Equal(100, solver.RecommendedModuleType.Volume);
        }

        [Fact]
        public void UserDefinedLoadCoefficientIsUsedUpToTheFillRatio()
        {
            Facility facility = CreateFacility();
            Room room = facility.Installations[0].Rooms[0];
            facility.Installations[0].ModuleType = new ModuleType("МГП-40", 40);
            FacilityConditions.UserDefinedCoefficientByRoom[room.Identifier] = 0.5;

            InstallationMassCalculationResult result = new DefaultFacilityMassCalculator().Calculate(facility).InstallationResults.First();

            // 54.71 kg at 20 kg a module needs three modules, four with pipe waste and residue:
            // 1.05 * (54.71 + 0.16 m3 * 15.624 + 4) = 64.27 kg, 17 kg a module.
            Assert.Equal(0.5, result.MassParameters.NominalModuleLoadCoefficient);
            Assert.Equal(4, result.MassParameters.ModulesCount);
            Assert.Equal(17, result.MassParameters.RoundedModuleLoadKilos);

            FacilityConditions.UserDefinedCoefficientByRoom[room.Identifier] = 1.5;
            new DefaultFacilityMassCalculator().Calculate(facility);
            Assert.Equal(0.9, FacilityConditions.UserDefinedCoefficientByRoom[room.Identifier]);
        }

        [Fact]
        public void PerfluorobutaneUsesTheLogarithmicConcentrationFactor()
        {
            var facility = new Facility();
            facility.Conditions.FireFightingAgent = FireFightingAgent.F12_C4F10;
            Room room = facility.CreateRoomWithModularInstallation();
            Zone zone = AddZone(room, 5, 4, 3, 0);

            RoomMassCalculationResult result = new DefaultFacilityMassCalculator().Calculate(facility).RoomResults.Single();

            Assert.Equal(60 * 9.9 * Math.Log(100 / (100 - 6.6)), result.ZoneResults.Single().EssentialMassKilos, 10);
        }

        [Fact]
        public void VolumeIsParsedFromOneValueOrThreeMeasures()
        {
            Volume volume = Formatters.ParseVolume("5 x 4 x 3");
            Assert.Equal(new[] { 5d, 4d, 3d, 60d }, new[] { volume.Width, volume.Depth, volume.Height, volume.Value });
            Assert.Equal(27, Volume.FromString("27").Value);
            Assert.Throws<FormatException>(() => Formatters.ParseVolume("5 x 4"));
        }
    }
}
