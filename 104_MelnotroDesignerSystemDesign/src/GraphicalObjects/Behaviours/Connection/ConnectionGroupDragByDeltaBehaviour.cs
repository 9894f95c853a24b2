/*
 * Drags a group of items by delta by wrapping a ConnectionGroupDragByDeltaEditor. BeginDragItems
 * creates the editor once, fills its imports through the composition service and starts an edit on
 * the connection group of the first item's connected point. EndDrag, Invalidate, ValidateItems and
 * EndEdit all forward to that editor, so they do nothing before BeginDragItems.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Composition;
using DevExpress.XtraPrinting.Native;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
    public class ConnectionGroupDragByDeltaBehaviour : IConnectionGroupDragBehaviour
    {
        /// <summary>
        /// Stays null until the first BeginDragItems; while it is set, further BeginDragItems calls
        /// are ignored.
        /// </summary>
        private ConnectionGroupDragByDeltaEditor editor;

        [Import]
        private IComponentCompositionService componentCompositionService;
        [Import]
        private IDrawingDocumentUiService uiService;
        
        
        public void BeginDragItems(
            ItemsHostDrawingDocumentItem host, 
            IEnumerable<DrawingDocumentItem> items)
        {
            if(editor != null)
                return;
            // Evaluated lazily; only the first element is read below, and it must be non-null,
            // because its ConnectionGroup is dereferenced.
            var enterPoints = items.Select(i => i.GetConnectionPointConnected());
            // Records each module entry's connected point and its entry pin position at drag
            // start.
            foreach (var module in items.OfType<ModuleEntryDocumentItem>())
            {
                var connectionPoint = module.GetConnectionPointConnected();
                mapToPoints[module] = connectionPoint;
                drawingItemCoords[module] = module.EntryPinPoint;
            }
            var point = enterPoints.FirstOrDefault();
            editor = new ConnectionGroupDragByDeltaEditor();
            // Imports must be satisfied before OnBeginEdit, which receives the document UI
            // obtained from the injected UI service.
            this.componentCompositionService.SatisfyImportsOnce(editor);
            editor.OnBeginEdit(new DrawingDocumentEditingData
            {
                EditingItems = new DrawingItemEditingData[]
                {
                    new DrawingItemEditingData
                    {
                        Item = point.ConnectionGroup,
                        ItemType = SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.ConnectionGroup
                    }
                },
                UI = this.uiService.GetDocumentUi(host.Document)
            });
        }

        public void EndEdit(bool cancel)
        {
            this.editor?.OnEndEdit(cancel);
        }

        public void EndDrag()
        {
            // Sends a mouse move at (0, 0) to close the drag; the editor works by delta, so this
            // step is passed as a zero delta.
            this.editor?.OnMouseMove(new Point());
        }

        /// <summary>
        /// Reads the editor directly, so this is valid only after BeginDragItems.
        /// </summary>
        public bool HasErrors => this.editor.HasCollisions(false);

        public void Invalidate()
        {
            this.editor?.Validate();
            // Each edited item is redrawn after validation so that collision state shows at once.
            this.editor?.EditingData?.EditingItems.ForEach(i=>i.Item?.InvalidateVisual());
        }

        private Dictionary<DrawingDocumentItem, ConnectionPointDocumentItem> mapToPoints = new Dictionary<DrawingDocumentItem, ConnectionPointDocumentItem>();
        private Dictionary<DrawingDocumentItem, Point> drawingItemCoords = new Dictionary<DrawingDocumentItem, Point>();
        
        public void ValidateItems()
        {
            this.editor?.Validate();
        }
    }

}
