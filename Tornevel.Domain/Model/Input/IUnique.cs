namespace Tornevel.Domain.Model.Input
{
    using System;

    /// <summary>
    /// Объект с уникальным идентификатором
    /// </summary>
    public interface IUnique
    {
        Guid Identifier { get; }
    }
}
