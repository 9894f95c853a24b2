/*
 * Editing-state contract for a drawing document. It starts interactive creation of an item type
 * and cancels running editors. It holds the selected items and the per-page highlight data, each
 * with its own change event. It also hit tests control points at a page point.
 */
using Melnotro.Designer.SystemDesign.Implementation.Hosting;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Highlighting;
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.UI
{
    public interface IDrawingDocumentEditing
    {
        /// <summary>
        /// cancel defaults to true and state to null, so a plain call passes only the item type.
        /// </summary>
        void StartDrawingItemInteractiveCreation(DrawingDocumentItemType itemType, bool cancel = true, object state=null);
        void CancelRunningEditors();

        #region Drawings & Fragments Insertion

        void DeleteDrawingItems(IEnumerable<DrawingDocumentItem> items);

        #endregion


        /// <summary>
        /// SelectedItems has a setter and SelectionChanged is its matching event.
        /// </summary>
        DrawingDocumentItem[] SelectedItems { get; set; }
        event EventHandler SelectionChanged;

        /// <summary>
        /// Keyed by page, with each value an array of highlighting primitives for that page.
        /// HighlightedItemsChanged is the matching event.
        /// </summary>
        Dictionary<DrawingDocumentPage, HighlightingPrimitiveData[]> HighlightedItems { get; set; }
        event EventHandler HighlightedItemsChanged;

        ControlPointHitTestResult ControlPointHitTest ( Point pointOnPage );

        bool IsItemEditorActive { get; }
    }
}
