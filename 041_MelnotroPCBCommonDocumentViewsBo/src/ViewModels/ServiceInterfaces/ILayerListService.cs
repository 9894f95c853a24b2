/*
 * Internal list service that focuses given content, brings the list into focus and checks whether
 * the selection can be edited.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces
{
    interface ILayerListService
    {
        void FocusTo(object content);

        void BringIntoFocus();

        bool CanEditSelected(object param);
    }
}
