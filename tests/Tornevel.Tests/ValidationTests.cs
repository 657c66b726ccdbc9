using System.Linq;
using Tornevel.Domain.Model;
using Tornevel.Domain.Model.Input;
using Tornevel.MassCalculator.Kernel;
using Xunit;

namespace Tornevel.Tests
{
    public class ValidationTests : TestFacility
    {
        private readonly DefaultMassValidator validator = new DefaultMassValidator();

        [Fact]
        public void FacilityWithoutInstallationsFailsAtOnce()
        {
            CheckupResult[] results = this.validator.ValidateFacility(new Facility()).ToArray();

            Assert.False(Assert.Single(results).IsValid);
        }

        [Fact]
        public void ReportsEveryFaultyZoneAndPassesTheOthers()
        {
            Facility facility = CreateFacility();
            Room room = facility.Installations[0].Rooms[0];
            Zone noVolume = room.CreateZone();
            Zone badConcentration = AddZone(room, 2, 2, 2, 0);
            badConcentration.FireFightingConcentration = 10;

            CheckupResult[] results = this.validator.ValidateFacility(facility).ToArray();

            Assert.Equal(2, results.Length);
            Assert.All(results, r => Assert.False(r.IsValid));
            Assert.Contains("'Зона 3'", results[0].Message);
            Assert.Contains("объем", results[0].Message);
            Assert.Contains("'Зона 4'", results[1].Message);
            Assert.Contains("концентрация 10", results[1].Message);
        }

        [Fact]
        public void RoomWithoutZonesAndInstallationWithoutRoomsAreReported()
        {
            Facility facility = CreateFacility();
            facility.CreateRoomWithModularInstallation();
            facility.AddInstallation(new CentralizedInstallation(facility));

            CheckupResult[] results = this.validator.ValidateFacility(facility).ToArray();

            Assert.Equal(2, results.Length);
            Assert.Contains("ни одной зоны", results[0].Message);
            Assert.Contains("ни одного помещения", results[1].Message);
        }

        [Fact]
        public void EmbrasureAreaIsLimitedByTheLeakinessOfTheVolumeRange()
        {
            // 60 m3 lies in 0..100 m3, where the ratio may reach 0.044 per metre.
            Assert.True(this.validator.ValidateEmbrasureArea(new Volume(5, 4, 3), 2.6).IsValid);
            Assert.False(this.validator.ValidateEmbrasureArea(new Volume(5, 4, 3), 2.7).IsValid);
            Assert.False(this.validator.ValidateK4(0).IsValid);
        }
    }
}
