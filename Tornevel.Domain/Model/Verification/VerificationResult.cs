namespace Tornevel.Domain.Model.Verification
{
    using System;

    using CuttingEdge.Conditions;

    /// <summary>
    /// Результат проверки
    /// </summary>
    public abstract class VerificationResult
    {
        public VerificationResult(string message, string possibleSolution, Guid primitiveId)
        {
            Condition.Requires(message, "message").IsNotEmpty();
            Condition.Requires(possibleSolution, "possibleSolution").IsNotNull();

            this.Message = message;
            this.PossibleSolution = possibleSolution;
            this.PrimitiveId = primitiveId;

            this.SendToReport = true;
        }

        public VerificationResult(string message, string possibleSolution)
            : this(message, possibleSolution, Guid.Empty)
        {
            this.SendToReport = true;
        }

        public VerificationResult(string message)
            : this(message, string.Empty)
        {
            this.SendToReport = true;
        }

        /// <summary>
        /// Cообщение
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Возможное решение
        /// </summary>
        public string PossibleSolution { get; private set; }

        /// <summary>
        /// Идентификатор примитива, при выборе сообщения которое
        /// должен быть выделен на схеме.
        /// Если ничего не задано - выделяется весь активный слой на схеме
        /// </summary>
        public Guid PrimitiveId { get; private set; }

        /// <summary>
        /// Показывать ли результат в отчете программы
        /// </summary>
        public bool SendToReport { get; set; }

        /// <summary>
        /// Проверяет эквивалентность двух сообщений
        /// </summary>
        /// <param name="obj">Другое сообщение</param>
        /// <returns>Истина если сообщения одинаковы</returns>
        public override bool Equals(object obj)
        {
            var other = obj as VerificationResult;
            if (other == null)
            {
                return false;
            }

            if (!this.PrimitiveId.Equals(other.PrimitiveId))
            {
                return false;
            }

            if (string.Compare(this.Message, other.Message, ignoreCase: true) != 0)
            {
                return false;
            }

            return string.Compare(this.PossibleSolution, other.PossibleSolution, ignoreCase: true) == 0;
        }

        public override int GetHashCode()
        {
            return this.PrimitiveId.GetHashCode()
                ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.Message)
                ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.PossibleSolution);
        }
    }
}
