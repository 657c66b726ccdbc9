namespace Tornevel.Domain.Infrastructure
{
    using System.IO;

    using Tornevel.Domain.Model.Input;

    /// <summary>
    /// Чтение и запись файлов объектов защиты
    /// </summary>
    public class FacilityPersister
    {
        private readonly DefaultFacilitySerializer serializer;

        public FacilityPersister(DefaultFacilitySerializer serializer)
        {
            this.serializer = serializer;
        }

        public Facility Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return this.serializer.Deserialize(stream);
            }
        }

        public void Save(Facility facility, string path)
        {
            using (var stream = File.Create(path))
            {
                this.serializer.Serialize(facility, stream);
            }
        }
    }
}
