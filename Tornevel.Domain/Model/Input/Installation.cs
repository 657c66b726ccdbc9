namespace Tornevel.Domain.Model.Input
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using Tornevel.Domain.References;

    /// <summary>
    /// Установка пожаротушения
    /// </summary>
    [DataContract]
    [KnownType(typeof(ModularInstallation))]
    [KnownType(typeof(CentralizedInstallation))]
    public abstract class Installation
    {
        protected Installation(Facility facility)
        {
            this.Facility = facility;
            this.Rooms = new List<Room>();
            this.UpdateFacilityDependentValues();
        }

        [DataMember]
        public Facility Facility { get; internal set; }

        [DataMember]
        public List<Room> Rooms { get; private set; }

        [DataMember]
        public ModuleType ModuleType { get; set; }

        [DataMember]
        public InstallationMassCalculationOutput MassCalculationOutput { get; set; }

        /// <summary>
        /// Время подачи ГОТВ по справочнику для ГОТВ объекта и типа установки, с
        /// </summary>
        public int DispenseTimeSeconds
        {
            get
            {
                return ReferenceEnvironment.Instance.ReferenceDirectory.DispenseTimeReference.GetDispenseTime(
                    this.Facility.Conditions.FireFightingAgent, this);
            }
        }

        /// <summary>
        /// Время подачи, принятое в расчете; обновляется по условиям объекта
        /// </summary>
        [DataMember]
        public int AllowedDispenseTimeSeconds { get; private set; }

        public Room CreateRoom()
        {
            var room = new Room(this, string.Format("Помещение {0}", this.Facility.Installations.Sum(i => i.Rooms.Count) + 1));
            this.Rooms.Add(room);
            return room;
        }

        public void DeleteRoom(Room room)
        {
            this.Rooms.Remove(room);
        }

        /// <summary>
        /// Обновляет значения, зависящие от условий объекта
        /// </summary>
        public void UpdateFacilityDependentValues()
        {
            this.AllowedDispenseTimeSeconds = this.DispenseTimeSeconds;
        }
    }
}
