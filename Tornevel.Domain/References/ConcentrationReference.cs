namespace Tornevel.Domain.References
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using CuttingEdge.Conditions;
    using Tornevel.Domain.Model.Input;

    using Infrastructure;

    /// <summary>
    /// Цетрализованый справочник концентраций ГОТВ.
    /// </summary>
    [DataContract]
    public class ConcentrationReference
    {
        public ConcentrationReference()
        {
            this.AgentConcentrations = new Dictionary<FireFightingAgent, StringToDoubleReference>();
        }

        /// <summary>
        /// Справочники концентраций для конкретных ГОТВ.
        /// </summary>
        [DataMember]
        public IDictionary<FireFightingAgent, StringToDoubleReference> AgentConcentrations { get; private set; }
    }
}
