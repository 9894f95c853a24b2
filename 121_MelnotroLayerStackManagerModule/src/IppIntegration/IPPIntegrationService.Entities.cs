using System;
using System.Linq;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Module.IppIntegration.Adapters;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.Module.IppIntegration
{
    /// <summary>
    /// The service as the editor's view models use it: entities in general (stack-up entities and
    /// the board entity of the rigid-flex view).
    /// </summary>
    public partial class IPPIntegrationService
    {
        void IIntegrationService.InitializeAdapter(Guid documentId, ILayerStackManagerEntity adapter)
        {
            InitializeAdapter(documentId, adapter as ILayerStackEntity);
        }

        /// <summary>A stack-up entity becomes the selection of its kind; any entity change is announced.</summary>
        void IIntegrationService.Notify(object sender, Guid documentId, NotificationType notificationType, ILayerStackManagerEntity adapter)
        {
            if (adapter is ILayerStackEntity entity)
            {
                Notify(sender, documentId, notificationType, entity);
            }
            else
            {
                Notify(sender, notificationType);
            }
        }

        ILayerStackManagerEntity[] IIntegrationService.GetSelectedEntities(Guid documentId)
        {
            return GetSelectedEntities(documentId).Cast<ILayerStackManagerEntity>().ToArray();
        }

        /// <summary>The board entity of the rigid-flex view: its selected branch, section and stack.</summary>
        ILayerStackManagerEntity IIntegrationService.ConstructBoardEntityAdapter(IStackupDocument document, object source)
        {
            return new BoardEntityAdapter(source as BoardMainViewModel);
        }

        ILayerStackManagerEntity IIntegrationService.ConstructEntityAdapter(ObjectType objectType, IStackupDocument document, ILayerStack currentStack, object source)
        {
            return ConstructEntityAdapter(objectType, document, currentStack, source);
        }
    }
}
