namespace Tornevel.Domain.Model.Output
{
    using System.Collections.Generic;

    using CuttingEdge.Conditions;
    using Input;

    public sealed class InstallationMassCalculationResult
    {
        public InstallationMassCalculationResult(Installation installation)
        {
            Condition.Requires(installation, "installation").IsNotNull();

            this.Installation = installation;
            this.RoomResults = new List<RoomMassCalculationResult>();
            this.InstallationType = Model.InstallationType.Create(installation);
        }

        public Installation Installation { get; private set; }

        public InstallationType InstallationType { get; private set; }

        public ICollection<RoomMassCalculationResult> RoomResults { get; private set; }

        public ProductionMassParameters MassParameters { get; set; }
    }
}
