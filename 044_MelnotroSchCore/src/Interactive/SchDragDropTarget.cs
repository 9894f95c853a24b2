/*
 * Forwards drag-and-drop callbacks to a handler chosen for the kind of object being dragged.
 * HandleDragEnter disposes any earlier handler and picks a new one by the payload's interface,
 * passing it the document and painter held here. The other callbacks forward to the current
 * handler and do nothing when there is none. HandleDragDrop disposes the handler and clears it
 * after the drop, while HandleDragLeave keeps it until the next enter or drop.
 */
namespace Melnotro.Sch.Core.Interactive
    {
    public class SchDragDropTarget : RT_DragDrop.IDragDropTarget
        {
        private readonly SCHInterfaces.ISchDocument schDocument;
        private readonly SCHInterfaces.ISCHPainter painter;
        /// <summary>
        /// Null when no drag is active or the payload type is not handled.
        /// </summary>
        private DragDropTargetBase dragDropTarget;

        public SchDragDropTarget(SCHInterfaces.ISchDocument schDocument, SCHInterfaces.ISCHPainter painter)
            {
            this.schDocument = schDocument;
            this.painter = painter;
            }

        public void HandleDragOver(RT_DragDrop.IDragDropObject argDragDropInfo)
            {
            dragDropTarget?.HandleDragOver(argDragDropInfo);
            }

        public void HandleDragDrop(RT_DragDrop.IDragDropObject argDragDropInfo)
            {
            dragDropTarget?.HandleDragDrop(argDragDropInfo);
            dragDropTarget?.Dispose();
            dragDropTarget = null;
            }

        public void HandleDragEnter(RT_DragDrop.IDragDropObject argDragDropInfo)
            {
            // Also releases a handler left over from a drag that left without dropping.
            dragDropTarget?.Dispose();
            dragDropTarget = null;

            // The first matching case wins, so a payload implementing several of these interfaces
            // gets the handler of the earliest one.
            switch (argDragDropInfo)
                {
                case RT_DragDrop.IDragDropLibraryComponent _:
                    dragDropTarget = new DragDropLibraryComponent(schDocument, painter);
                    break;
                case RT_DragDrop.IDragDropVaultComponent _:
                    dragDropTarget = new DragDropVaultComponent(schDocument, painter);
                    break;
                case RT_DragDrop2.IDragDropOfflineVaultComponent _:
                    dragDropTarget = new DragDropOfflineVaultComponent(schDocument, painter);
                    break;
                case RT_DragDrop.IDragDropDeviceSheet _:
                    dragDropTarget = new DragDropDeviceSheet(schDocument, painter);
                    break;
                case RT_DragDrop2.IDragDropGenericComponentObject _:
                    dragDropTarget = new DragDropGenericComponent(schDocument, painter);
                    break;
                case RT_DragDrop2.IDragDropServerModel serverModel:
                    // A server model is handled only when its kind is "SimModel". Any other kind
                    // leaves the handler null, so the drag is ignored.
                    if (serverModel.GetModelKind() == "SimModel")
                        dragDropTarget = new DragDropSimModel(schDocument, painter);
                    break;
                // These supplier-related payloads all share one handler type.
                case RT_SupplierManager.IDragDropSupplierSourceRelationships _:
                case RT_SupplyChain.IDragDropSupplierParts _:
                case RT_SupplierManager.IDragDropDataSheets _:
                case RT_SupplierManager.IDragDropParameters _:
                    dragDropTarget = new DragDropOtherObjects(schDocument, painter);
                    break;
                }

            dragDropTarget?.HandleDragEnter(argDragDropInfo);
            }

        public void HandleDragLeave(RT_DragDrop.IDragDropObject argDragDropInfo)
            {
            dragDropTarget?.HandleDragLeave(argDragDropInfo);
            }

        public bool HandleKeyPress(RT_DragDrop.IDragDropObject argDragDropInfo, int argKey, rt_basic.TShiftState argShift)
            {
            // Reports false when there is no handler.
            return dragDropTarget?.HandleKeyPress(argDragDropInfo, argKey, argShift) ?? false;
            }

        public void HandleDragPaint(RT_DragDrop.IDragDropObject argDragDropInfo, rt_basic.TMsg argMsg)
            {
            dragDropTarget?.HandleDragPaint(argDragDropInfo, argMsg);
            }
        }
    }
