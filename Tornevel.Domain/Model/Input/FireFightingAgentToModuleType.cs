namespace Tornevel.Domain.Model.Input
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Ключ справочника коэффициентов заполнения: ГОТВ и типы модулей для него
    /// </summary>
    [DataContract]
    public class FireFightingAgentToModuleType
    {
        public FireFightingAgentToModuleType(FireFightingAgent agent, IEnumerable<ModuleType> moduleTypes)
        {
            this.Agent = agent;
            this.ModuleTypes = moduleTypes.ToList();
        }

        [DataMember]
        public FireFightingAgent Agent { get; private set; }

        [DataMember]
        public ICollection<ModuleType> ModuleTypes { get; private set; }

        /// <summary>
        /// Подходит ли ключ для заданных ГОТВ и типа модуля
        /// </summary>
        public bool IsSuitable(FireFightingAgent agent, ModuleType moduleType)
        {
            return this.Agent == agent && this.ModuleTypes.Contains(moduleType);
        }
    }
}
