namespace Tornevel.Domain.Model.Input
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Модульная установка: защищает одно помещение
    /// </summary>
    [DataContract]
    public class ModularInstallation : Installation
    {
        public ModularInstallation(Facility facility)
            : base(facility)
        {
        }
    }
}
