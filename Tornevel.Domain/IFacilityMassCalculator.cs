namespace Tornevel.Domain
{
    using Tornevel.Domain.Model.Input;
    using Tornevel.Domain.Model.Output;

    /// <summary>
    /// Расчет массы ГОТВ для объекта защиты
    /// </summary>
    public interface IFacilityMassCalculator
    {
        FacilityMassCalculationResult Calculate(Facility facility);
    }
}
