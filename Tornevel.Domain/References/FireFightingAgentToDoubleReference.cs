namespace Tornevel.Domain.References
{
    using System.Runtime.Serialization;

    using Tornevel.Domain.Model.Input;

    /// <summary>
    /// Справочник, соответствующий типу ГОТВ вещественным значениям.
    /// </summary>
    [DataContract]
    public class FireFightingAgentToDoubleReference : AbstractReference<FireFightingAgent, double>
    {
        public FireFightingAgentToDoubleReference()
        {
            // пустой для дессериализации.
        }
    }
}
