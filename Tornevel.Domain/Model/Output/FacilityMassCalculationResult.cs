namespace Tornevel.Domain.Model.Output
{
    using System.Collections.Generic;

    using CuttingEdge.Conditions;
    using Input;

    public sealed class FacilityMassCalculationResult
    {
        public FacilityMassCalculationResult(Facility facility)
        {
            Condition.Requires(facility, "facility").IsNotNull();

            this.Facility = facility;
            this.FireFightingAgentName = this.Facility.Conditions.FireFightingAgent.GetDescription();
            this.InstallationResults = new List<InstallationMassCalculationResult>();
            this.RoomResults = new List<RoomMassCalculationResult>();
        }

        public string CodeForCompany { get; set; }

        public Facility Facility { get; private set; }

        public ICollection<InstallationMassCalculationResult> InstallationResults { get; private set; }

        public ICollection<RoomMassCalculationResult> RoomResults { get; private set; }

        public double P0 { get; set; }

        public string FireFightingAgentName { get; private set; }

        public void Seal()
        {
            foreach (var installationResult in this.InstallationResults)
            {
                foreach (var roomResult in installationResult.RoomResults)
                {
                    this.RoomResults.Add(roomResult);
                }
            }
        }
    }
}
