namespace Tornevel.Domain.References
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Справочник, сопоставляющий интервалам вещественные значения
    /// </summary>
    [DataContract]
    public class RangeToDoubleReference : AbstractReference<Range, double>
    {
        /// <summary>
        /// Возвращает значение для интервала, содержащего заданное. Если такого нет: при
        /// strictlyCorrespond - исключение, иначе - значение ближайшего интервала снизу (или первого).
        /// </summary>
        public double MapValue(double value, bool strictlyCorrespond)
        {
            var item = this.Items.FirstOrDefault(i => i.Key.Contains(value));
            if (item == null && !strictlyCorrespond)
            {
                item = this.Items.LastOrDefault(i => i.Key.Min <= value) ?? this.Items.First();
            }

            if (item == null)
            {
                throw new ArgumentOutOfRangeException(nameof(value), value, "Значение не входит ни в один интервал справочника");
            }

            return item.Value;
        }
    }
}
