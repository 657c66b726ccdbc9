namespace Tornevel.Domain.Infrastructure
{
    /// <summary>
    /// Построение хеш-кода из значений полей
    /// </summary>
    public class HashCodeBuilder
    {
        private int hashCode = 17;

        public HashCodeBuilder Add(object value)
        {
            this.hashCode = unchecked((this.hashCode * 31) + (value == null ? 0 : value.GetHashCode()));
            return this;
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }
    }
}
