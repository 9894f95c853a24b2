/*
 * Notifies integration services, for one view id or, by default, none.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels.Abstracts
{
    public interface IIntegrationDataSource
    {
        void NotifyIntegrationServices(string viewId = null);
    }
}
