/*
 * Contract for views that can be navigated to, optionally while loading.
 */
namespace Melnotro.LayerStackManager.Module
{
    public interface INavigatableView
    {
        void NavigateToView(bool isLoading = false);
    }
}
