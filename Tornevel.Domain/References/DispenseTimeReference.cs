namespace Tornevel.Domain.References
{
    using System.Runtime.Serialization;

    using CuttingEdge.Conditions;

    using Tornevel.Domain.Model;
    using Tornevel.Domain.Model.Input;

    /// <summary>
    /// Справочник "Время подачи ГОТВ"
    /// </summary>
    [DataContract]
    public class DispenseTimeReference : AbstractReference<FireFightingAgentToInstallationType, int>
    {
        public DispenseTimeReference()
        {
            // Пустой для чистовой дессериализации
        }

        /// <summary>
        /// Возвращает время подачи
        /// </summary>
        /// <param name="agent">Тип ГОТВ</param>
        /// <param name="installation">Установка</param>
        /// <returns>Время подачи</returns>
        public int GetDispenseTime(FireFightingAgent agent, Installation installation)
        {
            InstallationType type = InstallationType.Create(installation);
            return this.GetItem(new FireFightingAgentToInstallationType(agent, type)).Value;
        }
    }
}
