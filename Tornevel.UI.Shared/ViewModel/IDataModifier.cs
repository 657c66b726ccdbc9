/*
 * Interface for pushing an object in to edit and pulling it back.
 */
namespace Tornevel.UI.Shared.ViewModel
{
    public interface IDataModifier<T>
    {
        void Push(T objectToModify);
        T Pull();
    }
}
