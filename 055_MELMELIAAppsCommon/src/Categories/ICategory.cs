/*
 * Contract for deciding whether a T element belongs, consulting an IBomController.
 */
namespace MELMELIA.AppsCommon.Categories
{
    public interface ICategory<T>
    {
        bool ElementInCategory(IBomController controller, T element);
    }
}
