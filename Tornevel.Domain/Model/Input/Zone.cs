namespace Tornevel.Domain.Model.Input
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    using Tornevel.Domain.Infrastructure;
    using Tornevel.Domain.References;

    /// <summary>
    /// Зона защиты
    /// </summary>
    [DataContract]
    public class Zone : NamedObject, ICloneable
    {
        /// <summary>
        /// Шаблон строки для функции ToString
        /// </summary>
        private const string ToStringTemplate = "Зона: {0}";

        private const double MinimalEmbrasureArea = 0.001;

        #region Constructors

        /// <summary>
        /// Создает новый объект типа <see cref="Zone"/>
        /// </summary>
        public Zone(Room room, string name)
            : base(name)
        {
            this.Room = room;
            this.Volume = Model.Input.Volume.Zero;
            this.K4 = 1;
            this.P = 0.4;

            this.EmbrasureArea = MinimalEmbrasureArea;

            var agent = room.Installation.Facility.Conditions.FireFightingAgent;
            this.FireFightingConcentration = this.GetDefaultFireFightingAgentConcentration(agent);
        }
        #endregion

        #region Свойства

        [DataMember]
        public Room Room { get; internal set; }

        /// <summary>
        /// Объем
        /// </summary>
        [DataMember]
        public Volume Volume { get; set; }

        /// <summary>
        /// Площадь проема
        /// </summary>
        [DataMember]
        public double EmbrasureArea { get; set; }

        /// <summary>
        /// K4
        /// </summary>
        [DataMember]
        public double K4 { get; set; }

        /// <summary>
        /// Огнетушащая концентрация ГОТВ в процентах
        /// </summary>
        [DataMember]
        public double FireFightingConcentration { get; set; }

        /// <summary>
        /// Эксплутационная константа
        /// </summary>
        [DataMember]
        public double P { get; set; }

        /// <summary>
        /// Результат для расчета массы
        /// </summary>
        [DataMember]
        public ZoneMassCalculationOutput MassCalculationOutput { get; set; }
        #endregion

        /// <summary>
        /// Возвращает строковое представление
        /// </summary>
        /// <returns>Строка</returns>
        public override string ToString()
        {
            return string.Format(ToStringTemplate, this.Name);
        }

        /// <summary>
        /// Клонирует объект
        /// </summary>
        /// <returns>Клонированный экземпляр</returns>
        public object Clone()
        {
            return new Zone(this.Room, this.Name)
                       {
                           EmbrasureArea = this.EmbrasureArea, 
                           FireFightingConcentration = this.FireFightingConcentration, 
                           K4 = this.K4, 
                           P = this.P, 
                           Volume = Replicator.Clone(this.Volume), 
                       };
        }

        private double GetDefaultFireFightingAgentConcentration(FireFightingAgent agent)
        {
            ConcentrationReference concentrations = ReferenceEnvironment.Instance.ReferenceDirectory.ConcentrationReference;
            return concentrations.AgentConcentrations[agent].Items.First().Value;
        }
    }
}
