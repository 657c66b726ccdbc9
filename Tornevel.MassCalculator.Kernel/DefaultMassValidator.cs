/*
 * Checks calculation input and reports each problem as a CheckupResult, a failure carrying a
 * message and a suggested action. Single-value checks cover open-opening area against a
 * volume-dependent limit, a positive K4, a non-zero volume and a zone concentration listed for the
 * facility's agent. ValidateFacility walks installations, rooms and zones, reusing the
 * concentration and volume checks for every zone and keeping only failures. Limits and
 * concentration lists come from the shared ReferenceEnvironment.Instance reference directory.
 */
using CuttingEdge.Conditions;
using Tornevel.Domain;
using Tornevel.Domain.Model;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.References;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tornevel.MassCalculator.Kernel
{
    public class DefaultMassValidator : IMassValidator
    {
        /// <summary>
        /// Example: 2 square metres of openings in a 100 cubic metre zone gives a ratio of 0.02,
        /// which fails only when the limit mapped for 100 is below 0.02.
        /// </summary>
        public CheckupResult ValidateEmbrasureArea(Volume zoneVolume, double embrasureAreaSquareMeters)
        {
            Condition.Requires(zoneVolume, "zoneVolume").IsNotNull();

            // Opening area per cubic metre of zone volume, compared with the limit mapped from the
            // volume.
            double ratio = embrasureAreaSquareMeters / zoneVolume.Value;
            double maxLeakiness
                = ReferenceEnvironment.Instance.ReferenceDirectory.MaxLeakinessParameterReference.MapValue(zoneVolume.Value, strictlyCorrespond: true);

            if (ratio > maxLeakiness)
                return CheckupResult.Failure(
                    "Площадь открытых проемов превышает допустимую для заданного объема.",
                    "Уменьшите площадь открытых проемов.");

            return CheckupResult.Success();
        }

        public CheckupResult ValidateK4(double k4)
        {
            // Zero is rejected along with negative values.
            if (k4 <= 0)
                return CheckupResult.Failure(
                    "Значение коэффициента К4 должно быть положительным.",
                    "Введите положительное значение коэффициента К4.");

            return CheckupResult.Success();
        }

        public CheckupResult ValidateVolume(Volume volume)
        {
            // Only an exact zero volume is rejected; other values pass this check.
            if (Volume.Zero.Equals(volume))
                return CheckupResult.Failure(
                    "Значение объема не может быть нулевым.",
                    "Задайте положительное значение для объема.");

            return CheckupResult.Success();
        }

        public CheckupResult ValidateConcentration(Zone zone)
        {
            Condition.Requires(zone, "zone").IsNotNull();

            // The agent is reached through the zone's room, installation and facility, so the zone
            // must be attached to all three.
            FireFightingAgent fireFightingAgent = zone.Room.Installation.Facility.Conditions.FireFightingAgent;

            StringToDoubleReference concentrationReference
                = ReferenceEnvironment.Instance.ReferenceDirectory.ConcentrationReference.
                    AgentConcentrations[fireFightingAgent];

            // The concentration must match a reference value exactly, not merely lie within a
            // range.
            if (concentrationReference.Items.Any((i) => i.Value.CompareTo(zone.FireFightingConcentration) == 0))
                return CheckupResult.Success();

            // The message shows the rejected concentration with two decimals and names the zone,
            // room and agent, so the user can find the entry.
            return CheckupResult.Failure(
                $"Заданная нормативная концентрация {zone.FireFightingConcentration:F2} " +
                    $"в зоне '{zone.Name}' помещения '{zone.Room.Name}'{Environment.NewLine}" +
                    "не содержится в справочнике концентраций для " +
                    $"ГОТВ {fireFightingAgent.GetDescription()}.",
                "Выберите значение из справочника.");
        }

        /// <summary>
        /// Only failures are collected, so an empty sequence means every check passed; a facility
        /// with no installations yields exactly one failure.
        /// </summary>
        public IEnumerable<CheckupResult> ValidateFacility(Facility facility)
        {
            Condition.Requires(facility, "facility").IsNotNull();

            List<CheckupResult> results = new List<CheckupResult>();

            // Returns at once: with no installations there is nothing else to check.
            if (facility.Installations.Count < 1)
            {
                results.Add(CheckupResult.Failure(
                    "В объекте не задана ни одна установка. Расчет массы невозможен.",
                    "Создайте установку."));

                return results;
            }

            // Holds each zone's latest check result and is reused for every check.
            CheckupResult result;

            foreach (Installation installation in facility.Installations)
            {
                // Missing rooms or zones are recorded but checking goes on, so one call reports
                // every problem found.
                if (installation.Rooms.Count < 1)
                    results.Add(CheckupResult.Failure(
                        "В одной из установок не создано ни одного помещения.",
                        "Добавьте помещение в установку."));

                foreach (Room room in installation.Rooms)
                {
                    if (room.Zones.Count < 1)
                        results.Add(CheckupResult.Failure(
                            $"В помещении '{room.Name}' не создано ни одной зоны.",
                            "Создайте зону в помещении."));

                    foreach (Zone zone in room.Zones)
                    {
                        // Both checks run for every zone, so one zone can add two failures,
                        // concentration first.
                        result = ValidateConcentration(zone);

                        if (!result.IsValid)
                            results.Add(result);

                        result = ValidateVolume(zone.Volume);

                        // The generic volume message is replaced by one naming the zone and room.
                        if (!result.IsValid)
                            results.Add(CheckupResult.Failure(
                                $"Для зоны '{zone.Name}' в помещении '{room.Name}' не задан объем.",
                                "Задайте объем зоны."));
                    }
                }
            }

            // Problems are listed in installation, room and zone order, following the collections.
            return results;
        }
    }
}
