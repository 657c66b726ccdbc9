namespace Tornevel.Domain.Model.Input
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Данные результата расчета массы ГОТВ для установки
    /// </summary>
    [DataContract]
    public class InstallationMassCalculationOutput
    {
        public InstallationMassCalculationOutput(int modulesCount, double roundedModuleLoadKilos, double moduleLoadCoefficient)
        {
            this.ModulesCount = modulesCount;
            this.RoundedModuleLoadKilos = roundedModuleLoadKilos;
            this.ModuleLoadCoefficient = moduleLoadCoefficient;
        }

        /// <summary>
        /// Количество модулей
        /// </summary>
        [DataMember]
        public int ModulesCount { get; private set; }

        /// <summary>
        /// Округленная загрузка одного модуля
        /// </summary>
        [DataMember]
        public double RoundedModuleLoadKilos { get; private set; }

        /// <summary>
        /// Коэффициент загрузки модуля
        /// </summary>
        [DataMember]
        public double ModuleLoadCoefficient { get; private set; }
    }
}
