// The document window of the System Design editor (host form holding the WPF drawing control).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Melnotro.Designer.SdDrawing.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Implementation.Hosting;
using Melnotro.Designer.SystemDesign.Implementation.UI.DocumentActions;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Hosting;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Composition;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.Implementation.UI.ServerEditorForm
{
    /// <summary>
    /// The host form of one system-design document: it holds the drawing control (WPF, in an ElementHost), the
    /// actions and the editing state, and answers the renderers' questions about pages and snapped items.
    /// </summary>
    public class SdServerEditorForm : DXP.ServerEditorForm, IDrawingDocumentUI
    {
        private readonly IComponentCompositionService compositionService;
        private int renderingSuspendLevel;

        public SdServerEditorForm(SystemDesignServerDocument serverDocument, IComponentCompositionService compositionService)
        {
            this.compositionService = compositionService;
            ServerDocument = serverDocument;
            DrawingControl = new DrawingDocumentControl { OwnerUI = this };
            Controls.Add(new ElementHost { Dock = System.Windows.Forms.DockStyle.Fill, Child = new ScrollViewer { Content = DrawingControl } });
            Actions = new DrawingDocumentActions(this);
            Editing = new DrawingDocumentEditing(this, () => compositionService.TryResolve<IDrawingItemEditorFactory>());
        }

        public event EventHandler<DxpNotificationEventArgs> OnNotificationReceived;

        public event EventHandler<DxpNotificationEventArgs> OnProjectChangedNotificationReceived;

        public IDrawingDocumentActions Actions { get; }

        public IDrawingDocumentEditing Editing { get; }

        public DXP.ServerEditorForm DxpServerForm => this;

        public DXP.ServerDocumentEditorView EditorView { get; set; }

        public SystemDesignServerDocument ServerDocument { get; set; }

        internal DrawingDocumentControl DrawingControl { get; }

        public DrawingDocument DrawingDocument => DrawingControl.Document;

        public System.Windows.Input.Cursor MouseCursor
        {
            get { return DrawingControl.Cursor; }
            set { DrawingControl.Cursor = value; }
        }

        public Point CurrentMouseCursorPositionWindowPoint => Mouse.GetPosition(DrawingControl);

        public bool IsDocumentRenderingSuspended => renderingSuspendLevel > 0;

        public void SetDrawingDocument(DrawingDocument document)
        {
            Editing.CancelRunningEditors();
            Editing.SelectedItems = new DrawingDocumentItem[0];
            DrawingControl.Document = document;
        }

        public void DxpNotificationReceived(INotification notification)
        {
            var args = new DxpNotificationEventArgs(notification);
            OnNotificationReceived?.Invoke(this, args);
            if (notification is IDocumentNotification || notification is IModuleNotification)
                OnProjectChangedNotificationReceived?.Invoke(this, args);
        }

        public IDrawingPageRenderer GetPageRenderer(DrawingDocumentPage page) => DrawingControl.GetPageControl(page);

        public DrawingHitTestResult HitTest(Point windowPoint, DrawingHitTestOptions options = DrawingHitTestOptions.None, Func<DrawingDocumentItem, bool> filterFunc = null)
            => DrawingControl.HitTest(windowPoint, options, filterFunc);

        public DrawingHitTestResult[] HitTests(Point windowPoint, DrawingHitTestOptions options = DrawingHitTestOptions.None, Func<DrawingDocumentItem, bool> filterFunc = null)
            => DrawingControl.HitTests(windowPoint, options, filterFunc);

        public void OnDocumentActivated()
        {
            DrawingControl.Focus();
        }

        public void SetStatusBarText(int index, string text)
        {
            compositionService.TryResolve<IHostingInteractionService>()?.SetStatusBarText(index, text);
        }

        public void SuspendDocumentRendering()
        {
            renderingSuspendLevel++;
        }

        public void ResumeDocumentRendering()
        {
            if (renderingSuspendLevel > 0 && --renderingSuspendLevel == 0)
                DrawingControl.InvalidateVisual();
        }

        public void RemoveItemsFromPage(DrawingDocumentPage page, IEnumerable<DrawingDocumentItem> itemsToRemove)
        {
            foreach (var item in itemsToRemove.ToList())
                page.Remove(item);
        }

        /// <summary>Adds a group item with the key to the page unless the page already holds one.</summary>
        public void CreateGroupOnPage(DrawingDocumentPage page, string groupName, DrawingDocumentItemType itemType, string key)
        {
            if (FindGroup(page, key) != null)
                return;
            page.Add(new GroupDrawingDocumentItem(page.Document.GenItemId(), key) { Document = page.Document });
        }

        public void RemoveGroupFromPage(DrawingDocumentPage page, string groupName, DrawingDocumentItemType itemType, string key)
        {
            var group = FindGroup(page, key);
            if (group != null)
                page.Remove(group);
        }

        public IEnumerable<DrawingDocumentItem> GetAllItemsSnappedToOrDependentFromTarget(IDrawingItemRenderer targetItemRenderer)
            => FindItems(targetItemRenderer, (renderer, id) => renderer.IsSnappedToItem(id) || renderer.IsDependentFromItem(id));

        public IEnumerable<DrawingDocumentItem> GetAllItemsSnappedToTarget(IDrawingItemRenderer targetItemRenderer)
            => FindItems(targetItemRenderer, (renderer, id) => renderer.IsSnappedToItem(id));

        public IEnumerable<DrawingDocumentItem> GetAllItemsDependentFromTarget(IDrawingItemRenderer targetItemRenderer)
            => FindItems(targetItemRenderer, (renderer, id) => renderer.IsDependentFromItem(id));

        public IEnumerable<DrawingDocumentItem> RemoveAllItemsSnappedToOrDependentFromTarget(IDrawingItemRenderer targetItemRenderer)
            => RemoveItems(targetItemRenderer, GetAllItemsSnappedToOrDependentFromTarget(targetItemRenderer));

        public IEnumerable<DrawingDocumentItem> RemoveAllItemsSnappedToTarget(IDrawingItemRenderer targetItemRenderer)
            => RemoveItems(targetItemRenderer, GetAllItemsSnappedToTarget(targetItemRenderer));

        public IEnumerable<DrawingDocumentItem> RemoveAllItemsDependentFromTarget(IDrawingItemRenderer targetItemRenderer)
            => RemoveItems(targetItemRenderer, GetAllItemsDependentFromTarget(targetItemRenderer));

        /// <summary>Zooms so the whole document fits the window.</summary>
        public void Fit()
        {
            var size = DrawingControl.GetContentSize();
            FitRect(new Rect(size));
        }

        /// <summary>Zooms to the page under the cursor (the first page when there is none).</summary>
        public void FitSheet()
        {
            var page = HitTest(CurrentMouseCursorPositionWindowPoint, DrawingHitTestOptions.PagesOnly).Page
                       ?? DrawingDocument?.Pages.FirstOrDefault();
            var pageControl = page == null ? null : DrawingControl.GetPageControl(page);
            if (pageControl == null)
                return;
            FitRect(new Rect(new Point(Canvas.GetLeft(pageControl), Canvas.GetTop(pageControl)),
                new Size(pageControl.ActualWidth, pageControl.ActualHeight)));
        }

        /// <summary>Zooms to the bounds of the selected items.</summary>
        public void FitSelected()
        {
            var bounds = Rect.Empty;
            foreach (var item in Editing.SelectedItems.Where(i => i.Page != null))
            {
                var pageControl = DrawingControl.GetPageControl(item.Page);
                if (pageControl == null)
                    continue;
                var rect = pageControl.RectOnPageToCanvas(item.GetBounds());
                rect.Offset(Canvas.GetLeft(pageControl), Canvas.GetTop(pageControl));
                bounds.Union(rect);
            }
            if (!bounds.IsEmpty)
                FitRect(bounds);
        }

        /// <summary>Centres the view on the point under the cursor.</summary>
        public void Pan()
        {
            var cursor = CurrentMouseCursorPositionWindowPoint;
            var centre = new Point(DrawingControl.ActualWidth / 2, DrawingControl.ActualHeight / 2);
            DrawingControl.ScrollOffset += centre - cursor;
        }

        private void FitRect(Rect rect)
        {
            if (rect.IsEmpty || rect.Width <= 0 || rect.Height <= 0 || DrawingControl.ActualWidth <= 0 || DrawingControl.ActualHeight <= 0)
                return;
            var zoom = System.Math.Min(DrawingControl.ActualWidth / rect.Width, DrawingControl.ActualHeight / rect.Height);
            DrawingControl.ZoomLevel = zoom;
            zoom = DrawingControl.ZoomLevel;
            DrawingControl.ScrollOffset = new Point(
                (DrawingControl.ActualWidth - rect.Width * zoom) / 2 - rect.X * zoom,
                (DrawingControl.ActualHeight - rect.Height * zoom) / 2 - rect.Y * zoom);
        }

        private static GroupDrawingDocumentItem FindGroup(DrawingDocumentPage page, string key)
            => page.Items.OfType<GroupDrawingDocumentItem>().FirstOrDefault(g => g.Key == key);

        private IEnumerable<DrawingDocumentItem> FindItems(IDrawingItemRenderer target, Func<IDrawingItemRenderer, int, bool> related)
        {
            var page = target?.DrawingItem?.Page;
            if (page == null)
                return new DrawingDocumentItem[0];
            var pageRenderer = GetPageRenderer(page);
            var targetId = target.DrawingItem.Id;
            return DrawingDocumentPage.AllItems(page.Items)
                .Where(item => item != target.DrawingItem)
                .Where(item =>
                {
                    var renderer = pageRenderer?.GetItemRenderer(item);
                    return renderer != null && related(renderer, targetId);
                })
                .ToList();
        }

        private static IEnumerable<DrawingDocumentItem> RemoveItems(IDrawingItemRenderer target, IEnumerable<DrawingDocumentItem> items)
        {
            var removed = items.ToList();
            var page = target?.DrawingItem?.Page;
            foreach (var item in removed)
            {
                if (item.Parent is ItemsHostDrawingDocumentItem host)
                    host.RemoveChild(item);
                else
                    page?.Remove(item);
            }
            return removed;
        }
    }
}
