namespace Tornevel.Domain.References
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Интервал значений, границы включаются
    /// </summary>
    [DataContract]
    public class Range
    {
        public Range(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }

        [DataMember]
        public double Min { get; private set; }

        [DataMember]
        public double Max { get; private set; }

        public bool Contains(double value)
        {
            return this.Min <= value && value <= this.Max;
        }

        public override string ToString()
        {
            return string.Format("{0} – {1}", this.Min, this.Max);
        }
    }
}
