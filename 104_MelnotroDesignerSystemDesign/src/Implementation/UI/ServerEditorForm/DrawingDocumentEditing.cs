// Editing state of a document window (selection, highlighting, the running item editor).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Highlighting;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

namespace Melnotro.Designer.SystemDesign.Implementation.UI.ServerEditorForm
{
    /// <summary>
    /// Starts item editors found by the <see cref="IDrawingItemEditorFactory"/> (creation, deletion) and keeps the
    /// selection and highlighting of one document window.
    /// </summary>
    public class DrawingDocumentEditing : IDrawingDocumentEditing
    {
        private readonly IDrawingDocumentUI ui;
        private readonly Func<IDrawingItemEditorFactory> editorFactory;
        private DrawingDocumentItem[] selectedItems = new DrawingDocumentItem[0];
        private Dictionary<DrawingDocumentPage, HighlightingPrimitiveData[]> highlightedItems =
            new Dictionary<DrawingDocumentPage, HighlightingPrimitiveData[]>();
        private IDrawingItemEditor activeEditor;

        public DrawingDocumentEditing(IDrawingDocumentUI ui, Func<IDrawingItemEditorFactory> editorFactory)
        {
            this.ui = ui;
            this.editorFactory = editorFactory;
        }

        public event EventHandler SelectionChanged;

        public event EventHandler HighlightedItemsChanged;

        public bool IsItemEditorActive => activeEditor != null;

        public DrawingDocumentItem[] SelectedItems
        {
            get { return selectedItems; }
            set
            {
                var items = value ?? new DrawingDocumentItem[0];
                if (items.SequenceEqual(selectedItems))
                    return;
                foreach (var item in selectedItems.Except(items))
                    item.IsSelected = false;
                foreach (var item in items)
                    item.IsSelected = true;
                selectedItems = items;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Dictionary<DrawingDocumentPage, HighlightingPrimitiveData[]> HighlightedItems
        {
            get { return highlightedItems; }
            set
            {
                highlightedItems = value ?? new Dictionary<DrawingDocumentPage, HighlightingPrimitiveData[]>();
                HighlightedItemsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void StartDrawingItemInteractiveCreation(DrawingDocumentItemType itemType, bool cancel = true, object state = null)
        {
            if (cancel)
                CancelRunningEditors();
            var data = new DrawingDocumentEditingData
            {
                UI = ui,
                EditingMode = DrawingItemEditingMode.Creation,
                EditingItems = new[] { new DrawingItemEditingData { ItemType = itemType } },
                State = state
            };
            var editor = editorFactory()?.TryGetItemEditor(data);
            if (editor == null)
                return;
            activeEditor = editor;
            editor.EditEnded += OnEditEnded;
            editor.OnBeginEdit(data);
        }

        public void CancelRunningEditors()
        {
            activeEditor?.OnEndEdit(true);
            activeEditor = null;
        }

        /// <summary>Deletes each item through the deletion editor of its type (one undoable command each).</summary>
        public void DeleteDrawingItems(IEnumerable<DrawingDocumentItem> items)
        {
            if (items == null)
                return;
            foreach (var item in items.ToList())
            {
                var data = new DrawingDocumentEditingData
                {
                    UI = ui,
                    EditingMode = DrawingItemEditingMode.Deleting,
                    EditingItems = new[] { new DrawingItemEditingData { Item = item, ItemType = item.ItemType } }
                };
                var editor = editorFactory()?.TryGetItemEditor(data);
                if (editor == null)
                    continue;
                editor.OnBeginEdit(data);
                editor.OnEndEdit(false);
            }
            SelectedItems = SelectedItems.Where(i => i.Page != null).ToArray();
        }

        /// <summary>The control point of a selected item under the point (within the document snapping distance).</summary>
        public ControlPointHitTestResult ControlPointHitTest(Point pointOnPage)
        {
            var distance = ui.DrawingDocument?.DocumentOptions?.SnappingDistance ?? 0;
            foreach (var item in SelectedItems.Where(i => i.Page != null))
            {
                var renderer = ui.GetPageRenderer(item.Page)?.GetItemRenderer(item);
                var points = renderer?.ControlPoints;
                if (points == null)
                    continue;
                for (var index = 0; index < points.Length; index++)
                {
                    if ((points[index].Location - pointOnPage).Length <= distance)
                        return new ControlPointHitTestResult { Item = item, Renderer = renderer, ControlPointIndex = index };
                }
            }
            return null;
        }

        private void OnEditEnded(object sender, DrawingItemEditingEndedEventArgs e)
        {
            var editor = (IDrawingItemEditor)sender;
            editor.EditEnded -= OnEditEnded;
            if (activeEditor == editor)
                activeEditor = null;
        }
    }
}
