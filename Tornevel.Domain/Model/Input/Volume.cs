namespace Tornevel.Domain.Model.Input
{
    using System;
    using System.Runtime.Serialization;

    using Infrastructure;

    /// <summary>
    /// Объем
    /// </summary>
    [DataContract]
    public sealed class Volume : ICloneable
    {
        private const string NegativeHeightMessage = "Значение высоты не может быть отрицательным";

        private static readonly Volume DefaultVolume = new Volume(1);

        private static readonly Volume ZeroVolume = new Volume(0);

        #region Constructors

        /// <summary>
        /// Создает объект объема
        /// </summary>
        /// <param name="volume">Объем</param>
        public Volume(double volume)
        {
            this.EnsureNonNegative(volume, "Значение объема не может быть отрицательным");

            var edge = Math.Pow(volume, 1.0 / 3.0);

            this.FromThreeMeasures(edge, edge, edge);
        }

        /// <summary>
        /// Создает объект объема - выделяет его по площади без указания ширины и высоты
        /// </summary>
        /// <param name="area">Площадь</param>
        /// <param name="height">Высота</param>
        public Volume(double area, double height)
        {
            this.EnsureNonNegative(area, "Значение площади не может быть отрицательным");
            this.EnsureNonNegative(height, NegativeHeightMessage);

            var side = Math.Sqrt(area);
            this.Width = side;
            this.Depth = side;
            this.Height = height;
        }

        /// <summary>
        /// Создает объект объема
        /// </summary>
        /// <param name="width">Ширина</param>
        /// <param name="depth">Глубина</param>
        /// <param name="height">Высота</param>
        public Volume(double width, double depth, double height)
        {
            this.FromThreeMeasures(width, depth, height);
        }
        #endregion

        #region Статические

        public static Volume Default
        {
            get { return DefaultVolume; }
        }

        public static Volume Zero
        {
            get { return ZeroVolume; }
        }
        #endregion

        /// <summary>
        /// Площадь
        /// </summary>
        public double Area
        {
            get { return this.Width * this.Depth; }
        }

        #region Свойства классаы

        /// <summary>
        /// Высота
        /// </summary>
        [DataMember]
        public double Height { get; private set; }

        /// <summary>
        /// Ширина
        /// </summary>
        [DataMember]
        public double Width { get; private set; }

        /// <summary>
        /// Глубина
        /// </summary>
        [DataMember]
        public double Depth { get; private set; }

        /// <summary>
        /// Значение объема
        /// </summary>
        public double Value
        {
            get { return Math.Round(this.Area * this.Height, 2); }
        }
        #endregion

        #region Методы

        /// <summary>
        /// Возвращает объем из строки
        /// </summary>
        /// <param name="value">Значение</param>
        /// <returns>Объем</returns>
        public static Volume FromString(string value)
        {
            return Formatters.ParseVolume(value);
        }

        /// <summary>
        /// Клонирует объект
        /// </summary>
        /// <returns>Клонированный экземпляр</returns>
        public object Clone()
        {
            return new Volume(this.Width, this.Depth, this.Height);
        }

        /// <summary>
        /// Возвращает строковое представление
        /// </summary>
        /// <returns>Строка</returns>
        public override string ToString()
        {
            return Formatters.Format(this.Value);
        }

        /// <summary>
        /// Возвращает уникальный код
        /// </summary>
        /// <returns>Уникальный код</returns>
        public override int GetHashCode()
        {
            return new HashCodeBuilder().Add(this.Value).GetHashCode();
        }

        /// <summary>
        /// Проверяет объекты на эквивалентность
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <returns>Истина если объекты эквивалентны</returns>
        public override bool Equals(object obj)
        {
            var other = obj as Volume;
            if (other == null)
            {
                return false;
            }

            return other.Value.CompareTo(this.Value) == 0;
        }

        private void FromThreeMeasures(double width, double depth, double height)
        {
            this.EnsureNonNegative(width, "Значение ширины не может быть отрицательным");
            this.EnsureNonNegative(depth, "Значение глубины не может быть отрицательным");
            this.EnsureNonNegative(height, NegativeHeightMessage);

            this.Width = width;
            this.Depth = depth;
            this.Height = height;
        }

        /// <summary>
        /// Проверяет значение на неотрицательность
        /// </summary>
        /// <param name="value">Значение</param>
        /// <param name="message">Сообщение об ошибке</param>
        private void EnsureNonNegative(double value, string message)
        {
            if (value < 0)
            {
                throw new ArgumentException(message);
            }
        }
        #endregion
    }
}
