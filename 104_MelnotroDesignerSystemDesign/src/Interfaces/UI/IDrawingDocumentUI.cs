/*
 * Central UI contract of a drawing document. It ties together the action and editing surfaces, the
 * DXP server form, the editor view, the server document and the per-page renderers. DXP
 * notifications arrive through DxpNotificationReceived and are relayed through two events. Hit
 * tests return either one result or all results at a window point. Rendering can be suspended and
 * resumed. Items snapped to or dependent on a target renderer can be found or removed.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Implementation.Hosting;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using RT_ClientServerInterface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.Implementation.Editing;

namespace Melnotro.Designer.SystemDesign.Interfaces.UI
{
    public interface IDrawingDocumentUI
    {
        IDrawingDocumentActions     Actions { get; }
        IDrawingDocumentEditing     Editing { get; }
        DXP.ServerEditorForm        DxpServerForm { get; }
        DXP.ServerDocumentEditorView EditorView { get; set; }
        SystemDesignServerDocument  ServerDocument { get; set; }
        void DxpNotificationReceived ( INotification notification );

        event EventHandler<DxpNotificationEventArgs> OnNotificationReceived;

        event EventHandler<DxpNotificationEventArgs> OnProjectChangedNotificationReceived;

        IDrawingPageRenderer GetPageRenderer ( DrawingDocumentPage page );

        DrawingDocument DrawingDocument { get; }
        /// <summary>
        /// DrawingDocument has only a getter, so the document is replaced through
        /// SetDrawingDocument.
        /// </summary>
        void SetDrawingDocument(DrawingDocument document);
        DrawingHitTestResult HitTest(Point windowPoint, DrawingHitTestOptions options = DrawingHitTestOptions.None, Func<DrawingDocumentItem, bool> filterFunc=null);
        /// <summary>
        /// Returns an array of results where HitTest returns a single one. Its defaults match
        /// HitTest: no options and no filter.
        /// </summary>
        DrawingHitTestResult[] HitTests(Point windowPoint, DrawingHitTestOptions options = DrawingHitTestOptions.None, Func<DrawingDocumentItem, bool> filterFunc = null);

        #region Mouse
        Cursor MouseCursor { get; set; }
        #endregion

        void OnDocumentActivated();
        void SetStatusBarText(int index, string text);

        /// <summary>
        /// Suspending and resuming form a pair, and IsDocumentRenderingSuspended reports the
        /// current state between them.
        /// </summary>
        void SuspendDocumentRendering();

        void ResumeDocumentRendering();

        bool IsDocumentRenderingSuspended { get; }

        void RemoveItemsFromPage(DrawingDocumentPage page, IEnumerable<DrawingDocumentItem> itemsToRemove);

        /// <summary>
        /// A group is identified by groupName, item type and key. RemoveGroupFromPage takes the
        /// same three values.
        /// </summary>
        void CreateGroupOnPage(DrawingDocumentPage page, string groupName, Data.Document.Page.Items.DrawingDocumentItemType itemType, string key);

        void RemoveGroupFromPage(DrawingDocumentPage page, string groupName, Data.Document.Page.Items.DrawingDocumentItemType itemType, string key);

        /// <summary>
        /// The Get methods come in three variants: snapped or dependent, snapped only, and
        /// dependent only. The Remove methods below mirror them and also return the items as an
        /// enumerable.
        /// </summary>
        IEnumerable<DrawingDocumentItem> GetAllItemsSnappedToOrDependentFromTarget(IDrawingItemRenderer targetItemRenderer);

        IEnumerable<DrawingDocumentItem> GetAllItemsSnappedToTarget(IDrawingItemRenderer targetItemRenderer);

        IEnumerable<DrawingDocumentItem> GetAllItemsDependentFromTarget(IDrawingItemRenderer targetItemRenderer);

        IEnumerable<DrawingDocumentItem> RemoveAllItemsSnappedToOrDependentFromTarget ( IDrawingItemRenderer targetItemRenderer );

        IEnumerable<DrawingDocumentItem> RemoveAllItemsSnappedToTarget(IDrawingItemRenderer targetItemRenderer);

        IEnumerable<DrawingDocumentItem> RemoveAllItemsDependentFromTarget(IDrawingItemRenderer targetItemRenderer);
    }
}
