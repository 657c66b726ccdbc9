namespace Tornevel.Domain.Registration
{
    using System;
    using System.Text;

    /// <summary>
    /// Данные пользователя для запроса на регистрацию
    /// </summary>
    public class UserInformation
    {
        public string UserName { get; set; }

        public string Organization { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string PcNumber
        {
            get { return GetPcNumber(); }
        }

        /// <summary>
        /// Номер ПК: код, полученный из имени компьютера и числа процессоров
        /// </summary>
        public static string GetPcNumber()
        {
            return RegistrationClass.Hash(Environment.MachineName + "|" + Environment.ProcessorCount);
        }

        /// <summary>
        /// Текст файла запроса на регистрацию
        /// </summary>
        public string GetUserInformationFileData()
        {
            return new StringBuilder()
                .AppendLine("ФИО: " + this.UserName)
                .AppendLine("Организация: " + this.Organization)
                .AppendLine("E-mail: " + this.Email)
                .AppendLine("Телефон: " + this.Phone)
                .AppendLine("Номер ПК: " + this.PcNumber)
                .ToString();
        }
    }
}
