namespace Tornevel.Domain.Model.Input
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using CuttingEdge.Conditions;

    using Infrastructure;

    [DataContract]
    public class Room : NamedObject, IUnique, ICloneable
    {
        public Room(Installation installation, string name)
            : base(name)
        {
            this.Zones = new List<Zone>();
            this.Installation = installation;

            this.MinTemperature = 20;

            // Генерируем уникальный идентификатор
            this.Identifier = Guid.NewGuid();
            FacilityConditions.PipeWasteMassKilosByRoom.Add(this.Identifier, 0);
            FacilityConditions.UserDefinedCoefficientByRoom.Add(this.Identifier, null);
        }

        [DataMember]
        public Installation Installation { get; internal set; }

        /// <summary>
        /// Минимальная температура
        /// </summary>
        [DataMember]
        public int MinTemperature { get; set; }

        /// <summary>
        /// Результат расчета по глубине помещения
        /// </summary>
        [DataMember]
        public RoomMassCalculationOutput MassCalculationOutput { get; set; }

        /// <summary>
        /// Геометрия помещения
        /// </summary>
        [DataMember]
        public ISchema Schema { get; set; }

        /// <summary>
        /// Граф установки
        /// </summary>
        public ISchema InstallationSchema { get; set; }

        /// <summary>
        /// Зоны помещения
        /// </summary>
        [DataMember]
        public ICollection<Zone> Zones { get; private set; }

        /// <summary>
        /// Масса ГОТВ в отходе трубопровода
        /// </summary>
        [DataMember]
        public double PipeWasteMassKilos { get; set; }

        /// <summary>
        /// Объем трубопровода
        /// </summary>
        [DataMember]
        public double PipeVolume { get; set; }

        #region Implementation of IUnique

        /// <summary>
        /// Возвращает уникальный идентификатор
        /// </summary>
        [DataMember]
        public Guid Identifier { get; protected set; }

        public void InitializeIdentifier()
        {
            this.Identifier = Guid.NewGuid();
        }

        #endregion

        #region Методы

        public object Clone()
        {
            return new Room(this.Installation, this.Name) { Zones = Replicator.CloneList(this.Zones) };
        }

        /// <summary>
        /// Создает новую зону
        /// </summary>
        public Zone CreateZone()
        {
            var zone = new Zone(this, GetNextZoneName());
            this.Zones.Add(zone);
            return zone;
        }

        /// <summary>
        /// Добавляет зону в помещение
        /// </summary>
        /// <param name="zone">Новая зона</param>
        public void AddZone(Zone zone)
        {
            Condition.Requires(zone, "zone").IsNotNull();

            this.Zones.Add(zone);
        }

        /// <summary>
        /// Удалает зону из помещения
        /// </summary>
        /// <param name="zone">Удаляемая зона</param>
        public void DeleteZone(Zone zone)
        {
            this.Zones.Remove(zone);
        }

        /// <summary>
        /// Строковое представление
        /// </summary>
        /// <returns>Строка</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Действия при дессериализации
        /// </summary>
        /// <param name="context">Контекст</param>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (this.Zones != null)
            {
                this.Zones = this.Zones.ToList();
            }
        }

        private string GetNextZoneName()
        {
            return string.Format("Зона {0}", this.Zones.Count + 1);
        }

        #endregion
    }
}
