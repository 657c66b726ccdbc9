namespace Tornevel.Domain.References
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Справочник именованных вещественных значений
    /// </summary>
    [DataContract]
    public class StringToDoubleReference : AbstractReference<string, double>
    {
    }
}
