namespace Tornevel.Domain.Model.Input
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Централизованная установка: защищает несколько помещений
    /// </summary>
    [DataContract]
    public class CentralizedInstallation : Installation
    {
        public CentralizedInstallation(Facility facility)
            : base(facility)
        {
        }
    }
}
