namespace Tornevel.Domain.Model.Input
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Данные результата расчета массы ГОТВ в помещении
    /// </summary>
    [DataContract]
    public class RoomMassCalculationOutput
    {
        public RoomMassCalculationOutput(int modulesCount)
        {
            this.ModulesCount = modulesCount;
        }

        /// <summary>
        /// Количество модулей
        /// </summary>
        [DataMember]
        public int ModulesCount { get; private set; }
    }
}
