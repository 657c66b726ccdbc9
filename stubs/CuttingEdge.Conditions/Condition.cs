// Stand-in for the CuttingEdge.Conditions package (not served here): only the members the
// project calls, Requires(value, name) with IsNotNull, IsNotEmpty and IsGreaterOrEqual.
namespace CuttingEdge.Conditions
{
    using System;

    public static class Condition
    {
        public static ConditionValidator<T> Requires<T>(T value, string argumentName)
        {
            return new ConditionValidator<T>(value, argumentName);
        }
    }

    public class ConditionValidator<T>
    {
        public ConditionValidator(T value, string argumentName)
        {
            this.Value = value;
            this.ArgumentName = argumentName;
        }

        public T Value { get; private set; }

        public string ArgumentName { get; private set; }
    }

    public static class ValidatorExtensions
    {
        public static ConditionValidator<T> IsNotNull<T>(this ConditionValidator<T> validator)
        {
            if (validator.Value == null)
            {
                throw new ArgumentNullException(validator.ArgumentName, validator.ArgumentName + " should not be null.");
            }

            return validator;
        }

        public static ConditionValidator<string> IsNotEmpty(this ConditionValidator<string> validator)
        {
            validator.IsNotNull();
            if (validator.Value.Length == 0)
            {
                throw new ArgumentException(validator.ArgumentName + " should not be empty.", validator.ArgumentName);
            }

            return validator;
        }

        public static ConditionValidator<T> IsGreaterOrEqual<T>(this ConditionValidator<T> validator, T minValue)
            where T : IComparable<T>
        {
            if (validator.Value.CompareTo(minValue) < 0)
            {
                throw new ArgumentOutOfRangeException(validator.ArgumentName, validator.Value,
                    validator.ArgumentName + " should be greater or equal to " + minValue + ".");
            }

            return validator;
        }
    }
}
