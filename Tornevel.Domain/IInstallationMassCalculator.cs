namespace Tornevel.Domain
{
    using Tornevel.Domain.Model.Input;
    using Tornevel.Domain.Model.Output;

    /// <summary>
    /// Расчет массы ГОТВ для установки
    /// </summary>
    public interface IInstallationMassCalculator
    {
        InstallationMassCalculationResult Calculate(Installation installation);
    }
}
