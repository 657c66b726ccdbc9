/*
 * Computes an installation's gas mass parameters from its rooms, choosing a module type first when
 * none is set. A modular installation is computed from its first room alone. A centralized one
 * computes every room, picks the module type from the largest room essential mass, then takes the
 * per-room maximum of each parameter. For each room the user coefficient is corrected against the
 * fill ratio and RoomMassCalculator.CalculateMassParameters is run. The corrected coefficient and
 * the pipe waste mass are then written into static dictionaries on FacilityConditions, keyed by
 * room identifier.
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
    public class DefaultInstallationMassCalculator : AbstractCalculator, IInstallationMassCalculator
    {
        /// <summary>
        /// A null globals is replaced by one built from the conditions, so the one-argument
        /// constructor still has a P0.
        /// </summary>
        public DefaultInstallationMassCalculator(
            FacilityConditions facilityConditions,
            CalculationGlobals globals)
            : base(facilityConditions, globals ?? CalculationGlobals.Create(facilityConditions))
        {
        }

        public DefaultInstallationMassCalculator(FacilityConditions facilityConditions) :
            this(facilityConditions, null)
        {
        }

        public InstallationMassCalculationResult Calculate(Installation installation)
        {
            // Both checks throw before any work is done. An installation that is neither modular
            // nor centralized falls through and returns the result as constructed, with no room
            // results added.
            Condition.Requires(this.facilityConditions, "facilityConditions").IsNotNull();
            Condition.Requires(installation, "installation").IsNotNull();

            InstallationMassCalculationResult result = new InstallationMassCalculationResult(installation);

            RoomMassCalculator roomMassCalculator = new RoomMassCalculator(facilityConditions, this.globals);

            if (installation is ModularInstallation) // Calculation of modular installation actually affects only one room.
            {
                // First throws on an installation with no rooms.
                Room room = installation.Rooms.First();

                RoomMassCalculationResult roomResult
                    = roomMassCalculator.CalculateZones(room);
                List<ZoneMassCalculationResult> zoneResults = roomResult.ZoneResults;

                double essentialMass = zoneResults.Sum((zr) => zr.EssentialMassKilos);

                // Pipe waste is passed as zero, so the module type is chosen from essential mass
                // alone; this only takes effect when ModuleType is still null.
                SuggestModuleType(installation, essentialMass, 0); 

                double pipeVolume = room.PipeVolume;

                double? userDefinedCoefficient = installation.Facility.Conditions.GetUserDefinedCoefficientByRoom(room);

                // A missing coefficient is sent as Double.MaxValue, which
                // CorrectUserDefinedCoefficient always replaces by the reference fill ratio;
                // either way, the value reaching CalculateMassParameters is never null.
                if (!userDefinedCoefficient.HasValue)
                    userDefinedCoefficient
                        = roomMassCalculator.CorrectUserDefinedCoefficient(Double.MaxValue, installation.ModuleType);
                else
                    userDefinedCoefficient = roomMassCalculator.CorrectUserDefinedCoefficient(userDefinedCoefficient.Value, installation.ModuleType);

                // This is written through the FacilityConditions type, not the instance field, so
                // it is static and overwrites any earlier entry for the same room identifier.
                FacilityConditions.UserDefinedCoefficientByRoom[room.Identifier] = userDefinedCoefficient;

                roomResult.MassParameters = roomMassCalculator.CalculateMassParameters(
                    zoneResults, installation.ModuleType, pipeVolume, userDefinedCoefficient);

                double pipeWasteMassKilos = roomResult.MassParameters.TotalPipeWasteMassKilos;
                FacilityConditions.PipeWasteMassKilosByRoom[room.Identifier] = pipeWasteMassKilos;

                result.MassParameters = roomResult.MassParameters;
                result.RoomResults.Add(roomResult);
            }
            else if (installation is CentralizedInstallation) // Calculation of centralized installation include all rooms.
            {
                double totalEssentialMass = Double.MinValue;

                foreach (Room room in installation.Rooms)
                {
                    RoomMassCalculationResult roomResult
                        = roomMassCalculator.CalculateZones(room);
                    List<ZoneMassCalculationResult> zoneResults
                        = roomResult.ZoneResults;

                    double essentialMass = zoneResults.Sum((zr) => zr.EssentialMassKilos);

                    // Keeps the largest room essential mass, not the sum: rooms of 30 and 50 kg
                    // give 50, so the module type is sized to the biggest room.
                    totalEssentialMass = essentialMass > totalEssentialMass ? essentialMass : totalEssentialMass;

                    result.RoomResults.Add(roomResult);
                }

                SuggestModuleType(installation, totalEssentialMass, 0);

                // This is a second pass because mass parameters need the module type, which is
                // only known after every room has been summed.
                for (int i = 0; i < result.RoomResults.Count; i++)
                {
                    RoomMassCalculationResult roomResult = result.RoomResults.ElementAt(i);
                    double pipeVolume = roomResult.Room.PipeVolume;

                    double? userDefinedCoefficient = installation.Facility.Conditions.GetUserDefinedCoefficientByRoom(roomResult.Room);

                    if (!userDefinedCoefficient.HasValue)
                        userDefinedCoefficient
                            = roomMassCalculator.CorrectUserDefinedCoefficient(Double.MaxValue, installation.ModuleType);
                    else
                        userDefinedCoefficient = roomMassCalculator.CorrectUserDefinedCoefficient(userDefinedCoefficient.Value, installation.ModuleType);

                    FacilityConditions.UserDefinedCoefficientByRoom[roomResult.Room.Identifier] = userDefinedCoefficient;

                    roomResult.MassParameters = roomMassCalculator.CalculateMassParameters(
                        roomResult.ZoneResults, installation.ModuleType, pipeVolume, userDefinedCoefficient);

                    double pipeWasteMassKilos = roomResult.MassParameters.TotalPipeWasteMassKilos;
                    FacilityConditions.PipeWasteMassKilosByRoom[roomResult.Room.Identifier] = pipeWasteMassKilos;
                }

                // Each field is the maximum over rooms, taken separately. Rooms of 3 modules at 60
                // kg and 2 modules at 70 kg give 3 modules and 70 kg. Max throws when there are no
                // rooms.
                result.MassParameters = new ProductionMassParameters();

                result.MassParameters.EssentialMassKilos = result.RoomResults.Max(rr => rr.MassParameters.EssentialMassKilos);
                result.MassParameters.CalculatedMassKilos = result.RoomResults.Max(rr => rr.MassParameters.CalculatedMassKilos);
                result.MassParameters.ModulesCount = result.RoomResults.Max(rr => rr.MassParameters.ModulesCount);
                result.MassParameters.CalculatedModuleLoadKilos = result.RoomResults.Max(rr => rr.MassParameters.CalculatedModuleLoadKilos);
                result.MassParameters.RoundedModuleLoadKilos = result.RoomResults.Max(rr => rr.MassParameters.RoundedModuleLoadKilos);
                result.MassParameters.CalculatedModuleLoadCoefficient = result.RoomResults.Max(rr => rr.MassParameters.CalculatedModuleLoadCoefficient);
                // The nominal coefficient comes from the reference fill ratio, not from any
                // per-room user coefficient.
                result.MassParameters.NominalModuleLoadCoefficient =
                    ReferenceEnvironment.Instance.ReferenceDirectory.FillRatioReference.GetFillRatio(
                    facilityConditions.FireFightingAgent, result.Installation.ModuleType);
                // TotalMassKilos is rebuilt from the two maxima, so in the example above it is 3 ×
                // 70 = 210 kg rather than any single room's total.
                result.MassParameters.TotalMassKilos = result.MassParameters.ModulesCount *
                    result.MassParameters.RoundedModuleLoadKilos;
            }

            return result;
        }

        /// <summary>
        /// Runs the solver only when no module type is set and stores its recommendation on the
        /// installation, so later calls keep that type. A solver with no candidates leaves it null.
        /// </summary>
        private void SuggestModuleType(Installation installation, double essentialMass, double pipeWasteMass)
        {
            if (installation.ModuleType == null)
            {
                ModuleTypeSolver solver = new ModuleTypeSolver(
                    installation.Facility.Conditions.FireFightingAgent,
                    essentialMass,
                    pipeWasteMass,
                    installation.Facility.Conditions.K1,
                    installation.Facility.Conditions.GasRemains);
                solver.Solve();

                installation.ModuleType = solver.RecommendedModuleType;
            }
        }
    }
}
