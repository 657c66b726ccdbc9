using System.Linq;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.References;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tornevel.Tests
{
    /// <summary>
    /// Loads the shipped reference data, as App.Main does, and builds facilities through the
    /// domain's own editing operations.
    /// </summary>
    public abstract class TestFacility
    {
        protected TestFacility()
        {
            ReferenceEnvironment.Instance.Load();
        }

        protected static Zone AddZone(Room room, double width, double depth, double height, double embrasureArea)
        {
            Zone zone = room.CreateZone();
            zone.Volume = new Volume(width, depth, height);
            zone.EmbrasureArea = embrasureArea;
            return zone;
        }

        /// <summary>
        /// A modular installation with one room of two zones, then a centralized installation
        /// with two rooms of one zone each (the second room colder and with a pipe).
        /// </summary>
        protected static Facility CreateFacility()
        {
            var facility = new Facility();

            Room modularRoom = facility.CreateRoomWithModularInstallation();
            AddZone(modularRoom, 5, 4, 3, 0.1);
            AddZone(modularRoom, 4, 3, 3, 0);

            Room first = facility.CreateRoomWithModularInstallation();
            Room second = facility.CreateRoomWithModularInstallation();
            CentralizedInstallation centralized = facility.ConvertInstallation((ModularInstallation)first.Installation);
            facility.ReplaceInstallation(facility.Installations[1], centralized);
            facility.MoveRoom(second, centralized);
            AddZone(first, 10, 5, 3, 0);
            second.MinTemperature = 10;
            second.PipeVolume = 0.01;
            AddZone(second, 4, 4, 3, 0);

            Assert.Equal(2, facility.Installations.Count);
            Assert.Equal(new[] { first, second }, facility.Installations[1].Rooms.ToArray());
            return facility;
        }
    }
}
