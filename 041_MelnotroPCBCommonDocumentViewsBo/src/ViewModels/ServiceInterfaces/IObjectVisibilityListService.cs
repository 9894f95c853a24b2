/*
 * Internal service with a single BringIntoFocus method.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces
{
    interface IObjectVisibilityListService
    {
        void BringIntoFocus();
    }
}
