namespace Tornevel.Domain.Infrastructure
{
    using System;
    using System.Globalization;
    using System.Linq;

    using Tornevel.Domain.Model.Input;

    /// <summary>
    /// Форматирование и разбор значений в текущей культуре
    /// </summary>
    public static class Formatters
    {
        private static readonly char[] MeasureSeparators = { 'x', 'х', 'X', 'Х', '*', '×' };

        public static string Format(double value)
        {
            return value.ToString("0.##", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Разбирает объем: одно значение (м3) или три измерения "ширина x глубина x высота" (м)
        /// </summary>
        public static Volume ParseVolume(string value)
        {
            double[] measures = value.Split(MeasureSeparators)
                .Select(m => double.Parse(m.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture))
                .ToArray();

            if (measures.Length == 1)
            {
                return new Volume(measures[0]);
            }

            if (measures.Length == 3)
            {
                return new Volume(measures[0], measures[1], measures[2]);
            }

            throw new FormatException("Объем задается одним значением или тремя измерениями: ширина x глубина x высота");
        }
    }
}
