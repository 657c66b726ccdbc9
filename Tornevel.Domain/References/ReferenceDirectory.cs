namespace Tornevel.Domain.References
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Справочники расчета массы
    /// </summary>
    [DataContract]
    public class ReferenceDirectory
    {
        /// <summary>
        /// Плотность паров ГОТВ при базовой температуре, кг/м3
        /// </summary>
        [DataMember]
        public FireFightingAgentToDoubleReference GasDensityReference { get; set; }

        /// <summary>
        /// Максимальный параметр негерметичности по объему зоны, м-1
        /// </summary>
        [DataMember]
        public RangeToDoubleReference MaxLeakinessParameterReference { get; set; }

        [DataMember]
        public ConcentrationReference ConcentrationReference { get; set; }

        [DataMember]
        public FillRatioReference FillRatioReference { get; set; }

        /// <summary>
        /// Коэффициент K3 по высоте над уровнем моря, м
        /// </summary>
        [DataMember]
        public RangeToDoubleReference AltitudeCoefficientReference { get; set; }

        [DataMember]
        public DispenseTimeReference DispenseTimeReference { get; set; }
    }
}
