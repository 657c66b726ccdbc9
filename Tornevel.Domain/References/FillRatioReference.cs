namespace Tornevel.Domain.References
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using CuttingEdge.Conditions;

    using Tornevel.Domain.Model.Input;

    /// <summary>
    /// Справочник "Коэффициент завполнения"
    /// </summary>
    [DataContract]
    public class FillRatioReference : AbstractReference<FireFightingAgentToModuleType, double>
    {
        public FillRatioReference()
        {
            // Пустой для чистовой дессериализации
        }

        /// <summary>
        /// Возвращает коэффициент заполнения
        /// </summary>
        /// <param name="agent">Тип ГОТВ</param>
        /// <param name="moduleType">Тип модуля</param>
        /// <returns>Коэффициент заполнения</returns>
        public double GetFillRatio(FireFightingAgent agent, ModuleType moduleType)
        {
            var fillRatioItem = this.Items.FirstOrDefault(i => i.Key.IsSuitable(agent, moduleType));
            if (fillRatioItem == null)
            {
                throw new ArgumentException(
                    string.Format("Не удалось найти коэффициент заполнения для ГОТВ {0} и типа модуля {1}", agent.GetDescription(), moduleType));
            }

            return fillRatioItem.Value;
        }

        /// <summary>
        /// Возвращает список типов модулей, которые могут содержать указанное огнетушащее вещество
        /// </summary>
        /// <param name="agent">ГОТВ</param>
        /// <returns>Список соответствующих типов модулей</returns>
        public IEnumerable<ModuleType> GetCompatibleModules(FireFightingAgent agent)
        {
            var moduleTypes = new List<ModuleType>();
            foreach (var item in this.Items.Where(i => i.Key.Agent == agent))
            {
                moduleTypes.AddRange(item.Key.ModuleTypes);
            }

            return moduleTypes;
        }
    }
}
