namespace Tornevel.Domain.References
{
    using System.Runtime.Serialization;

    using Tornevel.Domain.Model;
    using Tornevel.Domain.Model.Input;

    [DataContract]
    public class FireFightingAgentToInstallationType
    {
        public FireFightingAgentToInstallationType(FireFightingAgent agent, InstallationType type)
        {
            this.FireFightingAgent = agent;
            this.InstallationType = type;
        }

        [DataMember]
        public FireFightingAgent FireFightingAgent { get; private set; }

        [DataMember]
        public InstallationType InstallationType { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as FireFightingAgentToInstallationType;
            if (other == null)
            {
                return false;
            }

            return other.FireFightingAgent.Equals(this.FireFightingAgent) && other.InstallationType.Equals(this.InstallationType);
        }

        public override int GetHashCode()
        {
            return this.FireFightingAgent.GetHashCode() ^ this.InstallationType.GetHashCode();
        }
    }
}
