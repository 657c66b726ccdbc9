namespace Tornevel.Domain.References
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// Справочники, загруженные из папки Resources/References рядом с программой
    /// </summary>
    public class ReferenceEnvironment
    {
        public const string ReferenceFileName = "ReferenceDirectory.xml";

        private ReferenceEnvironment()
        {
        }

        public static ReferenceEnvironment Instance { get; } = new ReferenceEnvironment();

        public ReferenceDirectory ReferenceDirectory { get; private set; }

        public void Load()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "References", ReferenceFileName);
            using (var stream = File.OpenRead(path))
            {
                this.ReferenceDirectory = (ReferenceDirectory)new DataContractSerializer(typeof(ReferenceDirectory)).ReadObject(stream);
            }
        }
    }
}
