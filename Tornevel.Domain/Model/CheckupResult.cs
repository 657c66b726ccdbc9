namespace Tornevel.Domain.Model
{
    using Tornevel.Domain.Model.Verification;

    /// <summary>
    /// Результат проверки исходных данных
    /// </summary>
    public class CheckupResult : VerificationResult
    {
        private const string SuccessMessage = "Проверка пройдена.";

        private CheckupResult(bool isValid, string message, string possibleSolution)
            : base(message, possibleSolution)
        {
            this.IsValid = isValid;
        }

        public bool IsValid { get; private set; }

        public static CheckupResult Success()
        {
            return new CheckupResult(true, SuccessMessage, string.Empty);
        }

        public static CheckupResult Failure(string message, string possibleSolution)
        {
            return new CheckupResult(false, message, possibleSolution);
        }
    }
}
