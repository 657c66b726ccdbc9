namespace Tornevel.Domain.References
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using CuttingEdge.Conditions;

    [DataContract]
    public abstract class AbstractReference<TKey, TValue>
    {
        public AbstractReference()
        {
            this.Items = new List<ReferenceItem<TKey, TValue>>();
        }

        [DataMember]
        public ICollection<ReferenceItem<TKey, TValue>> Items { get; private set; }

        public ReferenceItem<TKey, TValue> GetItem(TKey key)
        {
            return this.Items.First(i => i.Key.Equals(key));
        }

        public ReferenceItem<TKey, TValue> GetItem(TValue value)
        {
            return this.Items.First(i => i.Value.Equals(value));
        }
    }
}
