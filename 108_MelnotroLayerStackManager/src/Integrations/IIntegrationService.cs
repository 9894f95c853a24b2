/*
 * Manages entity adapters by document id. It initializes, notifies, reads the selection of and
 * clears adapters per document, and builds them for the board or for one object type within a
 * document and stack.
 */
namespace Melnotro.LayerStackManager.Integrations
{
    using System;

    public interface IIntegrationService
    {
        void InitializeAdapter(Guid documentId, ILayerStackManagerEntity adapter);
        void Notify(Object sender, Guid documentId, String viewId);
        /// <summary>
        /// NotificationType has five distinct byte values, from SelectionChanged to
        /// StackupSelected.
        /// </summary>
        void Notify(Object sender, Guid documentId, NotificationType notificationType, ILayerStackManagerEntity adapter);
        ILayerStackManagerEntity[] GetSelectedEntities(Guid documentId);
        ILayerStackManagerEntity ConstructBoardEntityAdapter(IStackupDocument document, Object source);
        ILayerStackManagerEntity ConstructEntityAdapter(ObjectType objectType, IStackupDocument document, ILayerStack currentStack, Object source);
        void ClearAdapters(Guid documentId);
    }
}
