namespace Tornevel.Domain.References
{
    /// <summary>
    /// Источник справочника
    /// </summary>
    public interface IReferenceProvider<TKey, TValue>
    {
        AbstractReference<TKey, TValue> GetReference();
    }
}
