namespace Tornevel.Domain.Model.Input
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Тип модуля. Типы равны по имени: тип, прочитанный из файла, находится в справочниках.
    /// </summary>
    [DataContract]
    public class ModuleType
    {
        public ModuleType(string typeName, int volume)
        {
            this.TypeName = typeName;
            this.Volume = volume;
        }

        /// <summary>
        /// Наименование типа
        /// </summary>
        [DataMember]
        public string TypeName { get; private set; }

        /// <summary>
        /// Вместимость модуля, л
        /// </summary>
        [DataMember]
        public int Volume { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ModuleType;
            return other != null && string.Equals(other.TypeName, this.TypeName);
        }

        public override int GetHashCode()
        {
            return this.TypeName == null ? 0 : this.TypeName.GetHashCode();
        }

        public override string ToString()
        {
            return this.TypeName;
        }
    }
}
