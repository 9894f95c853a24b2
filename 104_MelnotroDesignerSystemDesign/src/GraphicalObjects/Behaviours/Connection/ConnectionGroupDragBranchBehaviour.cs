/*
 * Caches one connection point editor per drawing item and runs those editors through a drag of a
 * group of items. BeginDragItems creates each item's editor on first use and starts a host drag at
 * the item's pin point. EndDrag repeats a drag step for every cached item, ValidateItems ends the
 * host drags, and EndEdit commits or cancels editors whose editing started. The editor dictionary
 * is the shared state, and it only ever holds items whose editor could be created. Only module
 * entry items have a pin position; any other item with an editor makes the drag methods throw
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Placement;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Placement;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
    public class ConnectionGroupDragBranchBehaviour : IConnectionGroupDragBehaviour
    {
        private readonly Dictionary<DrawingDocumentItem, ConnectionPointEditor> pointEditors;

        [Import]
        private IComponentCompositionService compositionService;

        [Import]
        private ICollisionService collisionService;

        [Import]
        private IDrawingDocumentUiService uiService;

        public ConnectionGroupDragBranchBehaviour()
        {
            pointEditors = new Dictionary<DrawingDocumentItem, ConnectionPointEditor>();
        }

        /// <summary>
        /// A created editor is cached for later calls. When creation returns null, nothing is
        /// cached and null is returned, so the next call tries to create it again.
        /// </summary>
        private ConnectionPointEditor TryGetEditor(DrawingDocumentItem item)
        {
            if (!pointEditors.ContainsKey(item))
            {
                var editor = GraphicConnectionHelper.TryCreateConnectionPointEditor(item, compositionService);
                if (editor == null)
                {
                    return null;
                }

                pointEditors[item] = editor;
            }

            return pointEditors[item];
        }

        private Point GetPositionByItem(DrawingDocumentItem item)
        {
            if (item is ModuleEntryDocumentItem moduleEntry)
            {
                return moduleEntry.EntryPinPoint;
            }

            throw new ArgumentException($"{item.GetType()} not supported");
        }

        /// <summary>
        /// False when no editor is cached.
        /// </summary>
        public bool HasErrors => pointEditors.Any(editor => editor.Value.HasCollisions(false));

        private bool TryDragItem(DrawingDocumentItem item)
        {
            var editor = TryGetEditor(item);

            // With a null editor the null-conditional yields null, which is not equal to false, so
            // the method returns true. GetPositionByItem is then never evaluated and cannot throw.
            if (editor?.TryDragWithHost(item, uiService.GetDocumentUi(item.Document), GetPositionByItem(item)) == false)
            {
                return false;
            }
            return true;
        }

        private bool BeginDragItem(DrawingDocumentItem item)
        {
            var editor = TryGetEditor(item);
            if (editor?.BeginDragWithHost(item, uiService.GetDocumentUi(item.Document), GetPositionByItem(item)) == false)
            {
                return false;
            }
            return true;
        }

        private void ValidateItem(DrawingDocumentItem item)
        {
            var editor = TryGetEditor(item);
            editor?.EndDragWithHost();
        }

        /// <summary>
        /// Ends the drag of all nodes within the branch
        /// </summary>
        public void ValidateItems()
        {
            foreach (var item in pointEditors.Keys)
            {
                ValidateItem(item);
            }
        }

        /// <summary>
        /// The result of each TryDragItem call is discarded, and true is always returned.
        /// </summary>
        private bool EndDragItems()
        {
            foreach (var item in pointEditors.Keys)
            {
                TryDragItem(item);
            }

            return true;
        }

        public void EndDrag()
        {
            EndDragItems();
        }

        /// <summary>
        /// Items that cannot get an editor are skipped and stay out of the cache, so the later
        /// drag, validation and edit calls never reach them.
        /// </summary>
        public void BeginDragItems(ItemsHostDrawingDocumentItem host, IEnumerable<DrawingDocumentItem> items)
        {
            foreach (var item in items)
            {
                BeginDragItem(item);
            }
        }

        public void EndEdit(bool cancel)
        {

            foreach (var kvp in pointEditors)
            {

                // Editors that never started editing are not told to end it.
                if (kvp.Value?.HasEditingStarted == true)
                {
                    kvp.Value.OnEndEdit(cancel);
                }
            }

        }

        public void Invalidate()
        {
            // Collision data is invalidated first, and then each cached item is asked to redraw.
            collisionService.InvalidateCollisions();

            foreach (var kvp in pointEditors)
            {
                kvp.Key.InvalidateVisual();
            }
        }
    }
}
