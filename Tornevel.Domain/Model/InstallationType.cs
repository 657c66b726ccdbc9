namespace Tornevel.Domain.Model
{
    using System;
    using System.Runtime.Serialization;

    using Input;

    /// <summary>
    /// Тип установки
    /// </summary>
    [DataContract]
    public class InstallationType
    {
        public static InstallationType ModularInstallationType = new InstallationType(0, "Модульная", "Модульная");

        public static InstallationType CentralizedInstallationType = new InstallationType(1, "Централизованная", "Централиз.");

        private InstallationType(int id, string name, string shortName)
        {
            this.Id = id;
            this.Name = name;
            this.ShortName = shortName;
        }

        [DataMember]
        public int Id { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string ShortName { get; private set; }

        public static InstallationType Create(Installation installation)
        {
            if (installation is ModularInstallation)
            {
                return ModularInstallationType;
            }

            if (installation is CentralizedInstallation)
            {
                return CentralizedInstallationType;
            }

            throw new InvalidOperationException("Неизвестный тип установки: " + installation.GetType());
        }

        public override bool Equals(object obj)
        {
            var other = obj as InstallationType;
            if (other == null)
            {
                return false;
            }

            return other.Id.Equals(this.Id);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
    }
}
