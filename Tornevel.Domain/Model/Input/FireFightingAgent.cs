namespace Tornevel.Domain.Model.Input
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Газовое огнетушащее вещество (ГОТВ)
    /// </summary>
    [DataContract]
    public enum FireFightingAgent
    {
        [EnumMember]
        [Description("Хладон 125 (C2F5H)")]
        Freon125,

        [EnumMember]
        [Description("Хладон 227ea (C3F7H)")]
        Freon227ea,

        [EnumMember]
        [Description("Хладон 23 (CF3H)")]
        Freon23,

        [EnumMember]
        [Description("Хладон 114В2 (C2F4Br2)")]
        Freon114B2,

        [EnumMember]
        [Description("Перфторбутан (C4F10)")]
        F12_C4F10
    }
}
