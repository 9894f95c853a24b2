/*
 * Document child view model that also names the main view it belongs to.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public interface IMainSettingsChildViewModel : IDocumentViewChildViewModel
    {
        string AssociatedMainViewName { get; }
    }
}
