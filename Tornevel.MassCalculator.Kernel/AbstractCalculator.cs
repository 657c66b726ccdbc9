/*
 * Holds the inputs every calculator shares. AbstractCalculator keeps the facility conditions and a
 * CalculationGlobals instance. That instance is built once from the conditions and carries P0, the
 * gas density looked up for the facility's fire-fighting agent.
 */
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.References;

namespace Tornevel.MassCalculator.Kernel
{
    public abstract class AbstractCalculator
    {
        protected FacilityConditions facilityConditions;
        protected CalculationGlobals globals;

        public AbstractCalculator(
            FacilityConditions facilityConditions,
            CalculationGlobals globals)
        {
            this.facilityConditions = facilityConditions;
            this.globals = globals;
        }
    }

    public class CalculationGlobals
    {
        private CalculationGlobals(double p0)
        {
            this.P0 = p0;
        }

        public double P0 { get; private set; }

        /// <summary>
        /// The constructor is private, so this is the only way to build globals; P0 comes from the
        /// density reference for the agent.
        /// </summary>
        public static CalculationGlobals Create(FacilityConditions facilityConditions)
        {
            double p0 = ReferenceEnvironment.Instance.ReferenceDirectory.GasDensityReference.GetItem(
                facilityConditions.FireFightingAgent).Value;
            
            return new CalculationGlobals(p0);
        }
    }
}
