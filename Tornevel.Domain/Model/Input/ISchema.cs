namespace Tornevel.Domain.Model.Input
{
    /// <summary>
    /// Схема (геометрия помещения или граф установки)
    /// </summary>
    public interface ISchema
    {
    }
}
