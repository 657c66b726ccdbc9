namespace Tornevel.Domain.Model.Output
{
    using System.Collections.Generic;

    using CuttingEdge.Conditions;
    using Input;

    public sealed class RoomMassCalculationResult
    {
        public RoomMassCalculationResult(Room room)
        {
            Condition.Requires(room, "room").IsNotNull();

            this.Room = room;
            this.ZoneResults = new List<ZoneMassCalculationResult>();
        }

        public Room Room { get; private set; }

        public List<ZoneMassCalculationResult> ZoneResults { get; private set; }

        public ProductionMassParameters MassParameters { get; set; }

        public double P1 { get; set; }
    }
}
