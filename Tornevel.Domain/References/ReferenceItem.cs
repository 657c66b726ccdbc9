namespace Tornevel.Domain.References
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Строка справочника
    /// </summary>
    [DataContract]
    public class ReferenceItem<TKey, TValue>
    {
        public ReferenceItem(TKey key, TValue value)
        {
            this.Key = key;
            this.Value = value;
        }

        [DataMember]
        public TKey Key { get; private set; }

        [DataMember]
        public TValue Value { get; private set; }
    }
}
