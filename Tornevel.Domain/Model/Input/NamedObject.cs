namespace Tornevel.Domain.Model.Input
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Объект с именем
    /// </summary>
    [DataContract]
    public abstract class NamedObject
    {
        protected NamedObject(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Имя
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }
}
