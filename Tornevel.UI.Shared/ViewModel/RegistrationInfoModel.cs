using Tornevel.Domain.Registration;

namespace Tornevel.UI.Shared.ViewModel
{
    /// <summary>
    /// What the registration window shows: the status and the trial days left.
    /// </summary>
    public class RegistrationInfoModel
    {
        public string Text
        {
            get
            {
                if (RegistrationClass.CheckRegistration())
                {
                    return "Программа зарегистрирована.";
                }

                return RegistrationClass.IsTrialDaysOver
                    ? "Программа не зарегистрирована. Пробный период закончился."
                    : string.Format("Программа не зарегистрирована. Дней пробного периода осталось: {0}.", RegistrationClass.TrialDaysLeft);
            }
        }
    }
}
