namespace Tornevel.Domain.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Клонирование объектов и списков
    /// </summary>
    public static class Replicator
    {
        public static T Clone<T>(T value)
            where T : ICloneable
        {
            return value == null ? value : (T)value.Clone();
        }

        public static ICollection<T> CloneList<T>(IEnumerable<T> values)
            where T : ICloneable
        {
            return values.Select(Clone).ToList();
        }
    }
}
