namespace Tornevel.Domain.Registration
{
    /// <summary>
    /// Состояние регистрационной записи
    /// </summary>
    public enum RegistrationInfoStatus
    {
        /// <summary>
        /// Записи нет
        /// </summary>
        NotLoad,

        /// <summary>
        /// Запись сделана на другом компьютере
        /// </summary>
        PcNumberError,

        /// <summary>
        /// Ключ записи не прошел проверку подписи
        /// </summary>
        SignVerifyError,

        /// <summary>
        /// Запись есть, ключа нет
        /// </summary>
        NotRegistered,

        Registered
    }
}
