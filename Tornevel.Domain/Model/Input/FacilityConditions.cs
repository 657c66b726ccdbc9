namespace Tornevel.Domain.Model.Input
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Условия объекта защиты
    /// </summary>
    [DataContract]
    public class FacilityConditions
    {
        public FacilityConditions()
        {
            this.K1 = 1.05;
            this.K3 = 1;
            this.GasRemains = 1;
            this.BaseTemperature = 20;
            this.FireFightingAgent = FireFightingAgent.Freon125;
            this.GlobalUserDefinedCoefficient = -1;
        }

        /// <summary>
        /// Масса остатков ГОТВ в трубопроводе по помещениям
        /// </summary>
        public static IDictionary<Guid, double> PipeWasteMassKilosByRoom { get; } = new Dictionary<Guid, double>();

        /// <summary>
        /// Заданный пользователем коэффициент загрузки модулей по помещениям (null - не задан)
        /// </summary>
        public static IDictionary<Guid, double?> UserDefinedCoefficientByRoom { get; } = new Dictionary<Guid, double?>();

        /// <summary>
        /// Коэффициент, учитывающий утечки ГОТВ из сосудов
        /// </summary>
        [DataMember]
        public double K1 { get; set; }

        /// <summary>
        /// Поправочный коэффициент, учитывающий высоту объекта над уровнем моря
        /// </summary>
        [DataMember]
        public double K3 { get; set; }

        /// <summary>
        /// Остаток ГОТВ в одном модуле, кг
        /// </summary>
        [DataMember]
        public double GasRemains { get; set; }

        /// <summary>
        /// Температура, при которой задана плотность ГОТВ, °C
        /// </summary>
        [DataMember]
        public double BaseTemperature { get; set; }

        [DataMember]
        public FireFightingAgent FireFightingAgent { get; set; }

        [DataMember]
        public double GlobalPipeWasteMassKilos { get; set; }

        [DataMember]
        public double? GlobalUserDefinedCoefficient { get; set; }

        public double? GetUserDefinedCoefficientByRoom(Room room)
        {
            double? coefficient;
            return UserDefinedCoefficientByRoom.TryGetValue(room.Identifier, out coefficient) ? coefficient : null;
        }

        /// <summary>
        /// Очищает значения, сохраненные по помещениям
        /// </summary>
        public static void ClearConditions()
        {
            PipeWasteMassKilosByRoom.Clear();
            UserDefinedCoefficientByRoom.Clear();
        }
    }
}
