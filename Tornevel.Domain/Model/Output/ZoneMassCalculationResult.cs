namespace Tornevel.Domain.Model.Output
{
    using CuttingEdge.Conditions;
    using Input;

    public sealed class ZoneMassCalculationResult
    {
        public ZoneMassCalculationResult(Zone zone)
        {
            Condition.Requires(zone, "zone").IsNotNull();

            this.Zone = zone;
        }

        public Zone Zone { get; private set; }

        public double LeakinessParameter { get; set; }

        public double K2 { get; set; }

        public double EssentialMassKilos { get; set; }
    }
}
