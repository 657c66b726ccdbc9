using System;
using System.IO;
using System.Linq;
using Tornevel.Domain.Infrastructure;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.Model.Output;
using Tornevel.MassCalculator.Kernel;
using Tornevel.UI.Shared.Dialogs;
using Xunit;

namespace Tornevel.Tests
{
    public class FacilityFileTests : TestFacility, IDisposable
    {
        private static readonly FileSetDescriptor Descriptor = new FileSetDescriptor(".fcl", "Проекты расчета массы");

        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            File.Delete(Descriptor.EnsureCorrectExtension(this.path));
        }

        [Fact]
        public void SavedFacilityReopensAndCalculatesTheSame()
        {
            Facility facility = CreateFacility();
            facility.Name = "Склад";
            FacilityMassCalculationResult before = new DefaultFacilityMassCalculator().Calculate(facility);
            var persister = new FacilityPersister(new DefaultFacilitySerializer());
            string file = Descriptor.EnsureCorrectExtension(this.path);

            persister.Save(facility, file);
            FacilityConditions.ClearConditions();
            Facility loaded = persister.Load(file);

            Assert.Equal("Склад", loaded.Name);
            Assert.IsType<ModularInstallation>(loaded.Installations[0]);
            Assert.IsType<CentralizedInstallation>(loaded.Installations[1]);
            Zone zone = loaded.Installations[1].Rooms[1].Zones.Single();
            Assert.Same(loaded, zone.Room.Installation.Facility);
            Assert.Equal(new[] { 4d, 4d, 3d }, new[] { zone.Volume.Width, zone.Volume.Depth, zone.Volume.Height });
            Assert.Equal(10, zone.Room.MinTemperature);
            Assert.Equal(0.01, zone.Room.PipeVolume);
            zone.Room.CreateZone();
            zone.Room.DeleteZone(zone.Room.Zones.Last());

            FacilityMassCalculationResult after = new DefaultFacilityMassCalculator().Calculate(loaded);
            Assert.Equal(
                before.InstallationResults.Select(r => (r.Installation.ModuleType, r.MassParameters.ModulesCount, r.MassParameters.TotalMassKilos)),
                after.InstallationResults.Select(r => (r.Installation.ModuleType, r.MassParameters.ModulesCount, r.MassParameters.TotalMassKilos)));
        }

        [Fact]
        public void MissingFileThrowsFileNotFound()
        {
            var persister = new FacilityPersister(new DefaultFacilitySerializer());

            Assert.Throws<FileNotFoundException>(() => persister.Load(this.path));
        }

        [Fact]
        public void ProjectExtensionIsAddedOnlyWhenMissing()
        {
            Assert.Equal("a.fcl", Descriptor.EnsureCorrectExtension("a"));
            Assert.Equal("b.FCL", Descriptor.EnsureCorrectExtension("b.FCL"));
            Assert.Equal("Проекты расчета массы (*.fcl)|*.fcl", Descriptor.GetFileFilter());
        }
    }
}
