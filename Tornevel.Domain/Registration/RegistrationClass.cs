namespace Tornevel.Domain.Registration
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Проверка регистрации и пробного периода. Ключ - подпись номера ПК закрытым ключом
    /// производителя; открытый ключ для ее проверки в эту сборку не входит, поэтому ни один
    /// введенный ключ не проходит проверку, и программа работает только в пробный период.
    /// </summary>
    public static class RegistrationClass
    {
        public const int TrialDays = 30;

        /// <summary>
        /// Код для отчета, полученный из регистрационных данных этого ПК
        /// </summary>
        public static string HashCode
        {
            get
            {
                RegistrationInfo info = CurrentOrCreated();
                return Hash(info.PcNumber + "|" + info.FirstStartUtc.Ticks);
            }
        }

        /// <summary>
        /// Сколько дней пробного периода осталось; первый запуск записывается при первом обращении
        /// </summary>
        public static int TrialDaysLeft
        {
            get
            {
                // Первый запуск позже текущего времени (запись изменена или часы переведены назад) -
                // пробный период окончен.
                DateTime firstStart = CurrentOrCreated().FirstStartUtc;
                TimeSpan passed = DateTime.UtcNow - firstStart;
                return passed < TimeSpan.Zero ? 0 : Math.Max(0, TrialDays - (int)passed.TotalDays);
            }
        }

        public static bool IsTrialDaysOver
        {
            get { return TrialDaysLeft == 0; }
        }

        public static bool CheckRegistration()
        {
            return RegistrationInfo.Instance.Status == RegistrationInfoStatus.Registered;
        }

        /// <summary>
        /// Ключ: пять групп по пять заглавных латинских букв или цифр через дефис
        /// </summary>
        public static bool CheckRegistrationKeyFormat(string key)
        {
            return key != null && Regex.IsMatch(key, "^[0-9A-Z]{5}(-[0-9A-Z]{5}){4}$");
        }

        /// <summary>
        /// Сохраняет ключ, только если он прошел проверку для этого ПК
        /// </summary>
        public static bool Register(string key)
        {
            RegistrationInfo info = CurrentOrCreated();
            if (!CheckRegistrationKeyFormat(key) || !VerifyKey(key, info.PcNumber))
            {
                return false;
            }

            info.Key = key;
            info.Save();
            return true;
        }

        internal static bool VerifyKey(string key, string pcNumber)
        {
            // Проверять подпись нечем: открытого ключа производителя в сборке нет.
            return false;
        }

        internal static string Hash(string text)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return string.Join("-", Enumerable.Range(0, 4).Select(i => BitConverter.ToString(hash, i * 2, 2).Replace("-", string.Empty)));
            }
        }

        private static RegistrationInfo CurrentOrCreated()
        {
            RegistrationInfo info = RegistrationInfo.Instance;
            return info.Status == RegistrationInfoStatus.NotLoad ? RegistrationInfo.Create() : info;
        }
    }
}
