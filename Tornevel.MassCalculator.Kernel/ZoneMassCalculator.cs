/*
 * Computes the mass of fire-fighting agent needed for one zone, using a room-level result fixed at
 * construction. Calculate turns embrasure area over volume, dispense time and the square root of
 * height into K2, then multiplies K4, volume, the room's P1, (1 + K2) and an agent-specific
 * concentration coefficient.
 */
using System;
using CuttingEdge.Conditions;
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.Model.Output;

namespace Tornevel.MassCalculator.Kernel
{
    public class ZoneMassCalculator : AbstractCalculator
    {
        private readonly RoomMassCalculationResult roomResult;

        public ZoneMassCalculator(FacilityConditions facilityConditions, CalculationGlobals globals, RoomMassCalculationResult roomResult)
            : base(facilityConditions, globals)
        {
            // Calculate reads P1 from this result for every zone, so it must be present.
            Condition.Requires(roomResult, "roomResult").IsNotNull();
            this.roomResult = roomResult;
        }

        public ZoneMassCalculationResult Calculate(Zone zone)
        {
            var result = new ZoneMassCalculationResult(zone: zone);

            var leakinessParameter = zone.EmbrasureArea / zone.Volume.Value;
            var allowableDispenseTime = zone.Room.Installation.AllowedDispenseTimeSeconds;
            result.K2 = zone.P * leakinessParameter * allowableDispenseTime * Math.Sqrt(zone.Volume.Height);
            result.LeakinessParameter = leakinessParameter;

            result.EssentialMassKilos = zone.K4 * zone.Volume.Value * this.roomResult.P1 * (1d + result.K2) *
                CalculateConcentrationCoefficient(fireFightingAgent: this.facilityConditions.FireFightingAgent, normativeConcentration: zone.FireFightingConcentration);
            return result;
        }

        private static double CalculateConcentrationCoefficient(FireFightingAgent fireFightingAgent, double normativeConcentration)
        {
            if (fireFightingAgent == FireFightingAgent.F12_C4F10)
            {
                // Logarithmic form for this agent only; a concentration of 20 gives ln(100 / 80) ≈
                // 0.223.
                return Math.Log(100 / (100 - normativeConcentration));
            }

            // For any other agent, 20 gives 20 / 80 = 0.25.
            return normativeConcentration / (100 - normativeConcentration);
        }
    }
}
