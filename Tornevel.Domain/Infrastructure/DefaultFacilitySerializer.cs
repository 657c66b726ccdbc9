namespace Tornevel.Domain.Infrastructure
{
    using System.IO;
    using System.Runtime.Serialization;

    using Tornevel.Domain.Model.Input;

    /// <summary>
    /// Сериализация объекта защиты в XML (DataContract) с сохранением обратных ссылок
    /// </summary>
    public class DefaultFacilitySerializer
    {
        private readonly DataContractSerializer serializer = new DataContractSerializer(
            typeof(Facility),
            new DataContractSerializerSettings { PreserveObjectReferences = true });

        public void Serialize(Facility facility, Stream stream)
        {
            this.serializer.WriteObject(stream, facility);
        }

        public Facility Deserialize(Stream stream)
        {
            return (Facility)this.serializer.ReadObject(stream);
        }
    }
}
