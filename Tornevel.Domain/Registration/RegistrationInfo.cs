namespace Tornevel.Domain.Registration
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml;

    /// <summary>
    /// Регистрационная запись текущего пользователя на этом компьютере: номер ПК, дата первого
    /// запуска и ключ.
    /// </summary>
    [DataContract]
    public class RegistrationInfo
    {
        /// <summary>
        /// Папка записи (у тестов своя)
        /// </summary>
        internal static string Folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Tornevel", "MassCalculator");

        [DataMember]
        public string PcNumber { get; private set; }

        [DataMember]
        public DateTime FirstStartUtc { get; private set; }

        [DataMember]
        public string Key { get; internal set; }

        /// <summary>
        /// Файл записи есть, но прочитать его не удалось
        /// </summary>
        private bool unreadable;

        /// <summary>
        /// Запись, прочитанная заново; если ее нет - пустая запись в состоянии NotLoad,
        /// если она не читается - запись в состоянии SignVerifyError
        /// </summary>
        public static RegistrationInfo Instance
        {
            get
            {
                if (!File.Exists(FilePath))
                {
                    return new RegistrationInfo();
                }

                try
                {
                    using (var stream = File.OpenRead(FilePath))
                    {
                        return (RegistrationInfo)new DataContractSerializer(typeof(RegistrationInfo)).ReadObject(stream);
                    }
                }
                catch (Exception ex) when (ex is XmlException || ex is SerializationException)
                {
                    return new RegistrationInfo { unreadable = true };
                }
            }
        }

        public RegistrationInfoStatus Status
        {
            get
            {
                if (this.unreadable)
                {
                    return RegistrationInfoStatus.SignVerifyError;
                }

                if (this.PcNumber == null)
                {
                    return RegistrationInfoStatus.NotLoad;
                }

                if (this.PcNumber != UserInformation.GetPcNumber())
                {
                    return RegistrationInfoStatus.PcNumberError;
                }

                if (string.IsNullOrEmpty(this.Key))
                {
                    return RegistrationInfoStatus.NotRegistered;
                }

                return RegistrationClass.VerifyKey(this.Key, this.PcNumber)
                    ? RegistrationInfoStatus.Registered
                    : RegistrationInfoStatus.SignVerifyError;
            }
        }

        private static string FilePath
        {
            get { return Path.Combine(Folder, "registration.xml"); }
        }

        /// <summary>
        /// Заводит запись при первом запуске
        /// </summary>
        internal static RegistrationInfo Create()
        {
            var info = new RegistrationInfo { PcNumber = UserInformation.GetPcNumber(), FirstStartUtc = DateTime.UtcNow };
            info.Save();
            return info;
        }

        internal void Save()
        {
            Directory.CreateDirectory(Folder);
            using (var stream = File.Create(FilePath))
            {
                new DataContractSerializer(typeof(RegistrationInfo)).WriteObject(stream, this);
            }
        }
    }
}
