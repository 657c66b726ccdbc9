namespace Tornevel.Domain
{
    using System.Collections.Generic;

    using Tornevel.Domain.Model;
    using Tornevel.Domain.Model.Input;

    /// <summary>
    /// Проверка исходных данных расчета массы
    /// </summary>
    public interface IMassValidator
    {
        CheckupResult ValidateEmbrasureArea(Volume zoneVolume, double embrasureAreaSquareMeters);

        CheckupResult ValidateK4(double k4);

        CheckupResult ValidateVolume(Volume volume);

        CheckupResult ValidateConcentration(Zone zone);

        IEnumerable<CheckupResult> ValidateFacility(Facility facility);
    }
}
