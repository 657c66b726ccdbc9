namespace Tornevel.Domain.Model.Input
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Данные результата расчета по массе ГОТВ в одной зоне
    /// </summary>
    [DataContract]
    public class ZoneMassCalculationOutput
    {
        public ZoneMassCalculationOutput(double essentialMassKilos)
        {
            this.EssentialMassKilos = essentialMassKilos;
        }

        /// <summary>
        /// Масса
        /// </summary>
        [DataMember]
        public double EssentialMassKilos { get; private set; }
    }
}
