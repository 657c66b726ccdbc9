/*
 * Computes room-level results. CalculateZones derives the room pressure P1 and runs a zone
 * calculator over each zone. CalculateMassParameters turns the zone essential masses, a module
 * type, pipe volume and fill coefficient into module count, per-module load and total mass.
 * CorrectUserDefinedCoefficient bounds a user coefficient by the reference fill ratio before it is
 * passed in. Temperatures are in Celsius and are converted by adding 273.
 */
using CuttingEdge.Conditions;
using Tornevel.Domain;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.Model.Output;
using Tornevel.Domain.References;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tornevel.MassCalculator.Kernel
{
    public class RoomMassCalculator : AbstractCalculator
    {
        public RoomMassCalculator(
            FacilityConditions facilityConditions,
            CalculationGlobals globals)
            : base(facilityConditions, globals)
        {
        }

        public RoomMassCalculationResult CalculateZones(Room room)
        {
            RoomMassCalculationResult result = new RoomMassCalculationResult(room);

            // P0 is scaled by K3 and the temperature ratio: base 20 °C and a room minimum of -20
            // °C give 293/253 ≈ 1.158 times P0·K3.
            result.P1 = globals.P0 * facilityConditions.K3 *
                CelsiusToKelvin(facilityConditions.BaseTemperature) /
                CelsiusToKelvin(room.MinTemperature);

            // The zone calculator is given this room result after P1 has been set on it.
            ZoneMassCalculator zoneCalculator
                = new ZoneMassCalculator(facilityConditions, globals, result);
            ZoneMassCalculationResult zoneResult;

            foreach (Zone zone in room.Zones)
            {
                zoneResult = zoneCalculator.Calculate(zone);
                result.ZoneResults.Add(zoneResult);
            }

            return result;
        }

        public ProductionMassParameters CalculateMassParameters(
            IEnumerable<ZoneMassCalculationResult> zoneResults,
            ModuleType moduleType, double pipeVolume = 0,
            double? userDefinedCoefficient = null)
        {
            ProductionMassParameters massParameters = new ProductionMassParameters();

            massParameters.EssentialMassKilos = Math.Round(zoneResults.Sum((zr) => zr.EssentialMassKilos), 2);

            // A null coefficient falls back to the reference fill ratio for the agent and module
            // type.
            if (!userDefinedCoefficient.HasValue)
                massParameters.NominalModuleLoadCoefficient
                    = ReferenceEnvironment.Instance.ReferenceDirectory.FillRatioReference.GetFillRatio(
                        facilityConditions.FireFightingAgent, moduleType);
            else
                massParameters.NominalModuleLoadCoefficient = (double)userDefinedCoefficient;

            int nominalModulesCount = CalculateModulesCount(
                massParameters.EssentialMassKilos, moduleType.Volume,
                massParameters.NominalModuleLoadCoefficient);

            // Pressure uses the coldest room among the zones and is recomputed as in
            // CalculateZones; Min throws when zoneResults is empty.
            int minTemperature = zoneResults.Min(x => x.Zone.Room.MinTemperature);
            double pressureScm = globals.P0 * facilityConditions.K3 *
                CelsiusToKelvin(facilityConditions.BaseTemperature) /
                CelsiusToKelvin(minTemperature);
            // The depth factor is 1.4 for Freon114B2 and 0.6 for any other agent.
            double pilingDepth = (facilityConditions.FireFightingAgent == FireFightingAgent.Freon114B2) ? 1.4 : 0.6;
            double pressureMpa = pressureScm * pilingDepth / 0.1 / 2;
            // Each module's volume is taken in thousandths and the room pipe volume is added: 2
            // modules of 80 with pipe volume 0.05 give 0.21.
            double pipeVolumeM = (nominalModulesCount * (moduleType.Volume / 1000f) + pipeVolume);
            double pipeWasteMassKilos = pipeVolumeM * pressureMpa;

            // The first pass sizes pipe waste and gas remains from the module count for essential
            // mass alone.
            massParameters.CalculatedMassKilos =
                facilityConditions.K1 * (massParameters.EssentialMassKilos + pipeWasteMassKilos +
                    facilityConditions.GasRemains * (nominalModulesCount));
            // The second pass recounts modules from the calculated mass, then recomputes pipe
            // waste and mass once with that count.
            massParameters.ModulesCount = CalculateModulesCount(
                massParameters.CalculatedMassKilos, moduleType.Volume, massParameters.NominalModuleLoadCoefficient);
            pipeVolumeM = (massParameters.ModulesCount * (moduleType.Volume / 1000f) + pipeVolume);
            pipeWasteMassKilos = pipeVolumeM * pressureMpa;
            massParameters.CalculatedMassKilos =
                facilityConditions.K1 * (massParameters.EssentialMassKilos + pipeWasteMassKilos +
                    facilityConditions.GasRemains * massParameters.ModulesCount);
            massParameters.CalculatedModuleLoadKilos
                = massParameters.CalculatedMassKilos / massParameters.ModulesCount;
            double maxModuleLoadKilos
                = massParameters.NominalModuleLoadCoefficient * moduleType.Volume;
            // The load is rounded up to whole kilos but capped at fill ratio times volume. 65.2
            // becomes 66, while 74.3 with a cap of 72 becomes 72, so TotalMassKilos can fall below
            // CalculatedMassKilos.
            massParameters.RoundedModuleLoadKilos
                = Math.Min(maxModuleLoadKilos, Math.Ceiling(massParameters.CalculatedModuleLoadKilos));
            massParameters.TotalMassKilos
                = massParameters.RoundedModuleLoadKilos * massParameters.ModulesCount;
            massParameters.CalculatedModuleLoadCoefficient
                = massParameters.RoundedModuleLoadKilos / moduleType.Volume;

            // Stores the pipe waste from the second pass.
            massParameters.TotalPipeWasteMassKilos = pipeWasteMassKilos;

            return massParameters;
        }

        public double CorrectUserDefinedCoefficient(
            double value, ModuleType moduleType)
        {
            double maxCoefficient
                = ReferenceEnvironment.Instance.ReferenceDirectory.FillRatioReference.GetFillRatio(
                    facilityConditions.FireFightingAgent, moduleType);

            // Zero, negative or too large values, including Double.MaxValue, are replaced by the
            // reference fill ratio.
            if (value <= 0 || value > maxCoefficient)
                return maxCoefficient;

            return value;
        }

        private static int CalculateModulesCount(double mass, int moduleVolume, double fillRatio)
        {
            return Convert.ToInt32(Math.Ceiling(mass / (moduleVolume * fillRatio)));
        }

        private static double CelsiusToKelvin(double celsius)
        {
            return (celsius + 273.0);
        }
    }
}
