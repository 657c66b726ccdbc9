using System.Linq;
using Tornevel.Domain.Model.Input;
using Xunit;

namespace Tornevel.Tests
{
    public class FacilityEditingTests : TestFacility
    {
        [Fact]
        public void RoomsAreCreatedInModularInstallationsAndDeleted()
        {
            var facility = new Facility();
            Assert.Empty(facility.Installations);
            Room first = facility.CreateRoomWithModularInstallation();
            Room second = facility.CreateRoomWithModularInstallation();

            Assert.IsType<ModularInstallation>(first.Installation);
            Assert.Same(first, Assert.Single(first.Installation.Rooms));
            Assert.Equal(new[] { "Помещение 1", "Помещение 2" }, new[] { first.Name, second.Name });
            Assert.Equal(10, first.Installation.AllowedDispenseTimeSeconds);

            first.Installation.DeleteRoom(first);
            facility.DeleteInstallation(first.Installation);
            Assert.Same(second.Installation, Assert.Single(facility.Installations));
        }

        [Fact]
        public void ConversionKeepsRoomsAndPosition()
        {
            var facility = new Facility();
            Room room = facility.CreateRoomWithModularInstallation();
            facility.CreateRoomWithModularInstallation();
            var modular = (ModularInstallation)room.Installation;

            CentralizedInstallation centralized = facility.ConvertInstallation(modular);
            facility.ReplaceInstallation(modular, centralized);

            Assert.Same(centralized, facility.Installations[0]);
            Assert.Same(centralized, room.Installation);
            Assert.Same(room, Assert.Single(centralized.Rooms));
            Assert.Equal(15, centralized.DispenseTimeSeconds);
        }

        [Fact]
        public void RoomsMoveBetweenInstallationsAndEmptyOnesAreDropped()
        {
            Facility facility = CreateFacility();
            Installation modular = facility.Installations[0];
            Installation centralized = facility.Installations[1];
            Room room = modular.Rooms[0];

            facility.MoveRoom(room, centralized);
            Assert.Same(centralized, Assert.Single(facility.Installations));
            Assert.Same(centralized, room.Installation);
            Assert.Equal(3, centralized.Rooms.Count);

            ModularInstallation extracted = facility.ExtractRoom(room);
            Assert.Equal(new[] { centralized, extracted }, facility.Installations.ToArray());
            Assert.Same(room, Assert.Single(extracted.Rooms));
            Assert.Same(extracted, room.Installation);
            Assert.Equal(2, centralized.Rooms.Count);
        }

        [Fact]
        public void InstallationsAreReorderedAndModuleTypesReset()
        {
            Facility facility = CreateFacility();
            Installation modular = facility.Installations[0];
            Installation third = facility.CreateRoomWithModularInstallation().Installation;
            modular.ModuleType = new ModuleType("МГП-40", 40);

            facility.ReplaceInstallationPosition(third, 0);
            Assert.Same(third, facility.Installations[0]);
            Assert.Same(modular, facility.Installations[1]);

            facility.ResetModuleType();
            Assert.All(facility.Installations, i => Assert.Null(i.ModuleType));
        }
    }
}
