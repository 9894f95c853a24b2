/*
 * Implements the editor commands of a drawing document form, so that menu and toolbar actions such
 * as clipboard, undo, item insertion, crossprobing, comparison, flipping and rotation become calls
 * on the held SdServerEditorForm and its Editing selection. Most "Can..." members read the current
 * selection or command context to decide whether the paired action is enabled. Most of the paired
 * actions then hand off to the form, to a MEF-imported service or to a helper. Paste does its own
 * work: it picks a target page and point, pastes, selects the result and shifts it onto that
 * point. Dependent-item redraw and broken-snap removal walk the snap graph recursively through the
 * page renderers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Melnotro.Controls;
using Melnotro.Designer.SdDrawing.Implementation.Rendering;
using Melnotro.Designer.SdDrawing.Implementation.UI;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Clipboard;
using RT_ClientServerInterface;
using RT_Workspace.EDPServerApi;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Messages;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Hosting;
using Melnotro.Designer.SystemDesign.Implementation.UI.ServerEditorForm;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.IntegratedLibrary;
using Melnotro.Designer.SystemDesign.Services;
using Melnotro.Designer.SystemDesign.Services.ConflictResolutions;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Composition;
using DXP;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Infrastructure.Commands;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Designer.SystemDesign.Services.Move;
using RT_SystemDesign.ECO;
using Module = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules.Module;

namespace Melnotro.Designer.SystemDesign.Implementation.UI.DocumentActions
{
    internal class DrawingDocumentActions : IDrawingDocumentActions
    {
        #region Bindings

        /// <summary>
        /// MEF fills these [Import] fields after construction, not the constructor, so they stay
        /// null until a composition container satisfies imports on this instance.
        /// </summary>
        [Import]
        private IClipboardService clipboardService;
        [Import]
        private IComponentCompositionService componentCompositionService;
        [Import]
        private IGridSnappingSevice gridSnappingSevice;
        [Import]
        private IMathService mathService;
        [Import]
        private IUiService uiService;
        [Import]
        private IConflictResolutionService resolutionService;
        [Import]
        private IPropertyCommandService propertyCommandService;
        [Import]
        private IDrawingItemMoveService itemMoveService;

        #endregion

        #region State

        /// <summary>
        /// The editor form that owns the document, its renderers, the mouse position and the
        /// Editing selection; every action reads its state through this reference.
        /// </summary>
        private readonly SdServerEditorForm ui;

        #endregion

        public DrawingDocumentActions(SdServerEditorForm ui)
        {
            this.ui = ui;
        }

        #region Drawing Document

        /// <summary>
        /// Only checks that a selection array exists; an empty array still counts as copyable.
        /// </summary>
        public bool CanCopyToClipboard
            => ui.Editing.SelectedItems != null;
        public bool CanCutToClipboard
            => ui.Editing.SelectedItems != null;

        public void CopyToClipboard()
        {
            clipboardService.CopyToClipboard(ui.Editing.SelectedItems);
        }

        public void CutToClipboard()
        {
            // Cut also receives the form itself, unlike copy.
            clipboardService.CutToClipboard(ui, ui.Editing.SelectedItems);
        }

        #endregion

        #region Execution

        public bool CanPasteFromClipboard
            => clipboardService.CanPasteFromClipboard(Document.CurrentPage);

        /// <summary>
        /// Paste keeps the pasted group's layout and moves it as a whole, so the centre of its
        /// control points' bounding box lands on the target point. Example: target point (100,80),
        /// pasted centre (40,30) gives an offset of (60,50), added to every control point.
        /// </summary>
        public void PasteFromClipboard()
        {
            DrawingDocumentPage targetPage;

            // The target page is chosen here, before pasting, because the paste needs to know
            // which page receives the items.
            Point targetPivotPoint = GetPastedItemsTargetPivotPointOnPage(out targetPage);

            DrawingDocumentItem[] pastedItems = clipboardService.PasteFromClipboard(ui, targetPage).ToArray();

            // Selecting the pasted items right away makes them the current selection even when the
            // later repositioning is skipped.
            ui.Editing.SelectedItems = pastedItems;

            IDrawingPageRenderer targetPageRenderer = ui.GetPageRenderer(targetPage);

            Point? pastedPivotPoint = GetPastedItemsPivotPointOnPage(pastedItems, targetPageRenderer);

            // No pivot means there is nothing to measure the offset from, so the items stay where
            // the clipboard service put them.
            if (!pastedPivotPoint.HasValue) return;

            // Both points are snapped with the same grid size and sheet, so the offset between
            // them moves the group from one grid point to another.
            if (gridSnappingSevice.SnappingToGridEnabled(targetPage.Document.DocumentOptions))
            {
                double gridSize = targetPage.Document.DocumentOptions.GridSize;

                pastedPivotPoint = gridSnappingSevice.GetPointOnGrid(pastedPivotPoint.Value, gridSize, targetPage.SheetProperties);
                targetPivotPoint = gridSnappingSevice.GetPointOnGrid(targetPivotPoint, gridSize, targetPage.SheetProperties);
            }

            Vector controlPointsOffset = targetPivotPoint - pastedPivotPoint.Value;

            ApplyControlPointsOffsetToPastedItems(pastedItems, targetPageRenderer, controlPointsOffset);
        }

        /// <summary>
        /// Prefers the page under the mouse cursor and the cursor's point on it. When the hit test
        /// finds no page, it falls back to the centre of the current page's sheet, for example
        /// (148.5,105) for a 297 by 210 sheet.
        /// </summary>
        private Point GetPastedItemsTargetPivotPointOnPage(out DrawingDocumentPage targetPage)
        {
            var currentMouseCursorPosition = ui.CurrentMouseCursorPositionWindowPoint;
            var hitTestResults = ui.HitTest(currentMouseCursorPosition, DrawingHitTestOptions.PagesOnly, null);

            if (hitTestResults != null && hitTestResults.Page != null)
            {
                targetPage = hitTestResults.Page;
                return hitTestResults.PointOnPage;
            }

            targetPage = Document.CurrentPage;

            Size targetPageSize = targetPage.SheetProperties.Size;

            return new Point(targetPageSize.Width / 2, targetPageSize.Height / 2);
        }

        /// <summary>
        /// Gathers every control point of every pasted item from its renderer and returns the
        /// centre of their bounding box. This is the reference point the paste offset is measured
        /// from.
        /// </summary>
        private Point? GetPastedItemsPivotPointOnPage(DrawingDocumentItem[] pastedItems, IDrawingPageRenderer pageRenderer)
        {
            var controlPoints = new List<Point>();

            foreach (DrawingDocumentItem pastedItem in pastedItems)
            {
                IDrawingItemRenderer itemRenderer = pageRenderer.GetItemRenderer(pastedItem);

                foreach (ControlPointData controlPoint in itemRenderer.ControlPoints)
                {
                    controlPoints.Add(controlPoint.Location);
                }
            }

            return mathService.GetRectangleCenter(mathService.GetBoundingBox(controlPoints));
        }

        /// <summary>
        /// An item reported as snapped to any pasted item is dropped from the set to move, and no
        /// offset is applied to it here. Only the remaining pasted items have their control points
        /// shifted by the offset and written back in a single ApplyControlPointLocations call per
        /// item.
        /// </summary>
        private void ApplyControlPointsOffsetToPastedItems(DrawingDocumentItem[] pastedItems, IDrawingPageRenderer pageRenderer, Vector controlPointsOffset)
        {
            var itemsToOffset = new HashSet<DrawingDocumentItem>(pastedItems);
            var alreadySnappedItems = new HashSet<DrawingDocumentItem>();

            foreach (DrawingDocumentItem pastedItem in pastedItems)
            {
                IDrawingItemRenderer itemRenderer = pageRenderer.GetItemRenderer(pastedItem);
                IEnumerable<DrawingDocumentItem> snappedItems = ui.GetAllItemsSnappedToTarget(itemRenderer);

                foreach (DrawingDocumentItem snappedItem in snappedItems)
                {
                    if (itemsToOffset.Contains(snappedItem))
                    {
                        itemsToOffset.Remove(snappedItem);
                    }

                    alreadySnappedItems.Add(snappedItem);
                }
            }

            Action<IEnumerable<DrawingDocumentItem>> applyControlPointOffsetToItems = (items) =>
            {
                foreach (DrawingDocumentItem item in items)
                {
                    IDrawingItemRenderer itemRenderer = pageRenderer.GetItemRenderer(item);

                    var points = new List<ControlPointData>();

                    foreach (ControlPointData controlPoint in itemRenderer.ControlPoints)
                    {
                        ControlPointData cPoint = controlPoint;
                        // Adds the same vector to every control point, so the item's shape and the
                        // pasted items' relative positions are unchanged.
                        cPoint.Location = cPoint.Location + controlPointsOffset;
                        points.Add(cPoint);
                    }

                    itemRenderer.ApplyControlPointLocations(points.ToArray());
                }
            };

            applyControlPointOffsetToItems(itemsToOffset);
        }

        #endregion

        #region Connection Manager

        public void ShowConnectionManager()
        {
            // Hands the whole logical document to the conflict resolution service rather than only
            // the selection.
            resolutionService.Resolve(Document.LogicalDocument);
        }

        #endregion

        #region Undo/Redo

        /// <summary>
        /// Undo and redo are refused while an item editor is active, and also when no document or
        /// command context exists yet.
        /// </summary>
        public bool CanUndo
            => Document?.CommandContext != null && Document.CommandContext.CanUndo && !ui.Editing.IsItemEditorActive;

        public void Undo()
        {
            // Re-checks CanUndo, so a direct call in a disabled state does nothing.
            if (CanUndo) Document.CommandContext.Undo();
        }

        public bool CanRedo
            => Document?.CommandContext != null && Document.CommandContext.CanRedo && !ui.Editing.IsItemEditorActive;

        public void Redo()
        {
            if (CanRedo) Document.CommandContext.Redo();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Read from the form on every access, so it always reflects the document the form
        /// currently holds.
        /// </summary>
        private DrawingDocument Document
            => ui.DrawingDocument;

        private DrawingDocumentControl DrawingControl
            => ui.DrawingControl;

        /// <summary>
        /// Only checks that a selection array exists; DeleteSelectedDrawingItems also needs the
        /// item editor to be inactive.
        /// </summary>
        public bool CanDeleteSelectedDrawingItems
            => ui.Editing.SelectedItems != null;

        public bool AskConfirmationToDeleteConnection()
        {
            // Yes is the default button, and only an explicit Yes returns true; No or closing the
            // box returns false.
            return Melnotro.Controls.Wpf.MessageBox.Show(@"Do you want to delete connection(s) ?", @"Confirmation",
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes, null) == MessageBoxResult.Yes;
        }
        /// <summary>
        /// True only for a single selected item that is a connection point and also the start of a
        /// connection branch, as decided by GraphicConnectionHelper.
        /// </summary>
        public bool CanToggleConnectionBranchDesignator()
        {
            if (ui.Editing.SelectedItems?.Length != 1) return false;

            var connectionPointItem = ui.Editing.SelectedItems[0] as ConnectionPointDocumentItem;

            return connectionPointItem != null &&
                   GraphicConnectionHelper.IsStartOfConnectionBranch(ui.Editing.SelectedItems[0] as ConnectionDocumentItemBase);
        }

        public void DeleteAllItemsDependentFrom(IEnumerable<DrawingDocumentItem> targetItems)
        {
            var removedDependentItems = new HashSet<DrawingDocumentItem>();

            foreach (DrawingDocumentItem targetItem in targetItems)
            {
                CollectAllDependentItems(targetItem, removedDependentItems);
            }


        }

        private void CollectAllDependentItems(
            DrawingDocumentItem targetItem,
            HashSet<DrawingDocumentItem> removedDependentItems)
        {
            if (removedDependentItems.Contains(targetItem)) return;

            IDrawingItemRenderer itemRenderer = ui.GetPageRenderer(targetItem.Page).GetItemRenderer(targetItem);
            IEnumerable<DrawingDocumentItem> snappedItems = ui.GetAllItemsSnappedToOrDependentFromTarget(itemRenderer);


            removedDependentItems.Add(targetItem);
            foreach (DrawingDocumentItem snappedItem in snappedItems)
            {
                CollectAllDependentItems(snappedItem, removedDependentItems);
            }

            removedDependentItems.UnionWith(snappedItems);
        }

        public void DeleteDrawingItems(IEnumerable<DrawingDocumentItem> items)
        {
            ui.Editing.DeleteDrawingItems(items);
        }
        public void DeleteSelectedDrawingItems()
        {
            // Does nothing while an item editor is active, so keystrokes inside an editor cannot
            // delete the item being edited.
            if (!ui.Editing.IsItemEditorActive && ui.Editing.SelectedItems != null)
                DeleteDrawingItems(ui.Editing.SelectedItems);
        }

        /// <summary>
        /// Opens the same properties panel as ShowDocumentOptionsUI; which object it shows is left
        /// to the UI service.
        /// </summary>
        public void EditSelectedItemProperties()
        {
            uiService.DisplayPropertiesPanel();
        }

        public void ExportDocumentToPdf()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = @"PDF Documents|*.pdf";

            // Cancelling the save dialog ends the export without writing anything.
            if (dialog.ShowDialog() != true) return;

            // The export runs inside a modal wait form, so the user cannot edit the document while
            // the PDF is being written.
            var waitForm = new IndefiniteWaitForm("Exporting to PDF...", () => DrawingControl.ExportToPdf(dialog.FileName), componentCompositionService);
            waitForm.ShowDialog();
        }

        /// <summary>
        /// Same export without the save dialog or wait form, for callers that already have an
        /// output path.
        /// </summary>
        public void ExportDocumentToPdfSilent(string outputFilePath)
        {
            DrawingControl.ExportToPdf(outputFilePath);
        }

        public void Fit()
        {
            ui.Fit();
        }

        public void FitSelected()
        {
            ui.FitSelected();
        }

        public void FitSheet()
        {
            ui.FitSheet();
        }

        public void ImportFromDxf()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = @"DXF Documents|*.dxf";

            if (dialog.ShowDialog() != true) return;

            // The importer is loaded by reflection from a separate assembly. Its ImportersEntry
            // type is built with the composition service as constructor argument, and its
            // ImportFromDxf method is then called with the chosen file name and the current
            // drawing document.
            Type type = Assembly.Load(@"Melnotro.Designer.SdDrawing.Importers").GetType(@"Melnotro.Designer.SdDrawing.Importers.ImportersEntry");
            var executeMethod = type.GetMethod(@"ImportFromDxf");
            object obj = Activator.CreateInstance(type, componentCompositionService);
            executeMethod.Invoke(obj, new object[] { dialog.FileName, Document });
        }

        /// <summary>
        /// Each Insert method only starts interactive creation of one item type; the user then
        /// places the item with the mouse.
        /// </summary>
        public void InsertCallout()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Callout);
        }
        public void InsertCircle()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Circle);
        }
        public void InsertConnection(TSdConnectionType connectionType)
        {
            // Connections also pass a flag and the requested connection type, which the other item
            // types do not need.
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Connection, true, connectionType);
        }
        public void InsertFunctionalBlock()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.FunctionalBlock);
        }
        public void InsertLine()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Line);
        }
        public void InsertModule()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Module);
        }

        public void InsertModuleEntry()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.ModuleEntry);
        }
        public void InsertNote()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Note);
        }
        public void InsertPicture()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Picture);
        }
        public void InsertPowerPort()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.PowerPort);
        }
        public void InsertRectangle()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Rectangle);
        }

        public void InsertText()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Text);
        }

        public void Pan()
        {
            ui.Pan();
        }

        /// <summary>
        /// Printing goes through PDF: the drawing is exported to a temporary file, loaded into a
        /// DevExpress PdfViewer and printed from there.
        /// </summary>
        public void PrintDocument()
        {
            // GetTempFileName creates an empty file with a unique name, which the export then
            // writes to.
            string tempFileName = Path.GetTempFileName();
            try
            {
                var waitForm = new IndefiniteWaitForm("Generating print data...", () => DrawingControl.ExportToPdf(tempFileName), componentCompositionService);
                waitForm.ShowDialog();

                using (var pdfViewer = new DevExpress.XtraPdfViewer.PdfViewer())
                {
                    pdfViewer.LoadDocument(tempFileName);
                    Melnotro.Controls.Style.ApplySkin(pdfViewer);
                    pdfViewer.Print();
                }
            }
            finally
            {
                // Deleting the temporary file is attempted even when export or printing failed,
                // and any failure of the delete itself is ignored so it cannot hide the original
                // exception.
                try
                {
                    File.Delete(tempFileName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The shared set spans all target items, so an item that depends on several targets is
        /// redrawn only once per call.
        /// </summary>
        public void RedrawAllItemsDependentFrom(IEnumerable<DrawingDocumentItem> targetItems)
        {
            var redrawnItems = new HashSet<DrawingDocumentItem>();

            foreach (DrawingDocumentItem targetItem in targetItems)
            {
                RedrawAllDependentItems(targetItem, redrawnItems);
            }
        }

        /// <summary>
        /// Depth first, post order: each item's dependents are redrawn before the item itself. The
        /// set is checked on entry and filled with the direct dependents after their visit.
        /// </summary>
        private void RedrawAllDependentItems(
            DrawingDocumentItem targetItem,
            HashSet<DrawingDocumentItem> redrawnDependentItems)
        {
            if (redrawnDependentItems.Contains(targetItem)) return;

            IDrawingItemRenderer itemRenderer = ui.GetPageRenderer(targetItem.Page).GetItemRenderer(targetItem);
            IEnumerable<DrawingDocumentItem> snappedItems = ui.GetAllItemsSnappedToOrDependentFromTarget(itemRenderer);

            foreach (DrawingDocumentItem snappedItem in snappedItems)
            {
                RedrawAllDependentItems(snappedItem, redrawnDependentItems);
            }

            itemRenderer.Redraw();

            redrawnDependentItems.UnionWith(snappedItems);
        }

        /// <summary>
        /// Each page gets its own pending list and visited set. Items are removed only after the
        /// whole page has been walked, so page.Items is not changed while it is being enumerated.
        /// </summary>
        public void RemoveAllItemsWithBrokenSnaps()
        {
            foreach (DrawingDocumentPage page in Document.Pages)
            {
                var itemsToRemove = new List<DrawingDocumentItem>();
                var processedDependentItems = new HashSet<DrawingDocumentItem>();

                foreach (DrawingDocumentItem item in page.Items)
                {
                    RemoveAllItemsWithBrokenSnaps(item, processedDependentItems, itemsToRemove);
                }

                foreach (DrawingDocumentItem itemToRemove in itemsToRemove)
                {
                    page.Remove(itemToRemove);
                }
            }
        }

        /// <summary>
        /// Uses the same depth-first walk as the redraw: dependents are visited first, then the
        /// item is queued when its renderer reports broken snaps.
        /// </summary>
        private void RemoveAllItemsWithBrokenSnaps(
            DrawingDocumentItem targetItem,
            HashSet<DrawingDocumentItem> processedDependentItems,
            List<DrawingDocumentItem> itemsToRemove)
        {
            if (processedDependentItems.Contains(targetItem)) return;

            IDrawingItemRenderer itemRenderer = ui.GetPageRenderer(targetItem.Page).GetItemRenderer(targetItem);
            IEnumerable<DrawingDocumentItem> snappedItems = ui.GetAllItemsSnappedToOrDependentFromTarget(itemRenderer);

            foreach (DrawingDocumentItem snappedItem in snappedItems)
            {
                RemoveAllItemsWithBrokenSnaps(snappedItem, processedDependentItems, itemsToRemove);
            }

            if (itemRenderer.HasBrokenSnaps())
            {
                // The item is taken from the renderer's DrawingItem, which is what page.Remove
                // later receives.
                itemsToRemove.Add(itemRenderer.DrawingItem);
            }

            processedDependentItems.UnionWith(snappedItems);
        }


        /// <summary>
        /// Flattens the selectable items of all pages into one array by concatenating page by page.
        /// This selects across every page, not only the current one.
        /// </summary>
        public void SelectAll()
        {
            var allItems = Document.Pages
                                   .Select(x => x.Items.Where(i => i.Selectable))
                                   .Aggregate((a, b) => a.Concat(b))
                                   .ToArray();

            ui.Editing.SelectedItems = allItems;
        }

        public void ShowDocumentOptionsUI()
        {
            uiService.DisplayPropertiesPanel();
        }

        public void ToggleConnectionBranchDesignator()
        {
            if (!CanToggleConnectionBranchDesignator()) return;

            ConnectionPointDocumentItem branchStart =
                GraphicConnectionHelper.GetBranchStartConnectionPoint(ui.Editing.SelectedItems[0]
                    as ConnectionDocumentItemBase);

            branchStart.ToggleDesignator();
        }

        /// <summary>
        /// Switches Metric to Imperial or Imperial to Metric; any other value throws. The change
        /// goes through the property command service with the document's command context, unlike
        /// ToggleSnapping below, which writes the option directly.
        /// </summary>
        public void ToggleMeasurementUnits()
        {
            MeasurementSystem newMeasurementSystem;
            switch (Document.MeasurementSystem)
            {
                default:
                    throw new ArgumentOutOfRangeException("MeasurementSystem");

                case MeasurementSystem.Metric:
                    newMeasurementSystem = MeasurementSystem.Imperial;
                    break;

                case MeasurementSystem.Imperial:
                    newMeasurementSystem = MeasurementSystem.Metric;
                    break;
            }

            propertyCommandService.SetProperty(
                Document,
                newMeasurementSystem,
                d => d.MeasurementSystem,
                Document.CommandContext);
        }
        public void ToggleSnapping()
        {
            ui.DrawingDocument.DocumentOptions.SnapEnabled = !ui.DrawingDocument.DocumentOptions.SnapEnabled;
        }

        #endregion

        /// <summary>
        /// The message's IsAdd flag chooses between creating and removing the group; both calls
        /// receive the same page, name, item type and key.
        /// </summary>
        public void InsertOrRemoveGroup(GroupHostObjectMessage message)
        {
            if (message.IsAdd)
            {
                ui.CreateGroupOnPage(message.TargetPage, message.GroupName, message.ItemType, message.GroupKey);
            }
            else
            {
                ui.RemoveGroupFromPage(message.TargetPage, message.GroupName, message.ItemType, message.GroupKey);
            }
        }


        #region Crossprobe

        public bool CanCrossprobeToPCB
            => CanCrossprobe(CrossProbeDirection.PCB);

        public bool CanCrossprobeToSCH
            => CanCrossprobe(CrossProbeDirection.SCH);

        /// <summary>
        /// MBA availability depends on the project, not on the selection.
        /// </summary>
        public bool CanCrossprobeToMBA
            => CanCrossprobeToMbaImpl();


        /// <summary>
        /// True when the project that owns this server document has at least one MultiBoardAssembly
        /// logical document.
        /// </summary>
        private bool CanCrossprobeToMbaImpl()
        {
            var project = EdpHelper.GetProjectByDocumentFileName(ui.ServerDocument.GetFileName());

            return project.LogicalDocuments("MultiBoardAssembly").Any();
        }

        /// <summary>
        /// Only modules and module entries can be crossprobed; a module entry is resolved to its
        /// parent module to find the source.
        /// </summary>
        private readonly DrawingDocumentItemType[] crossprobeItemTypes =
        {
            DrawingDocumentItemType.Module,
            DrawingDocumentItemType.ModuleEntry
        };

        /// <summary>
        /// Requires exactly one selected module or module entry whose module has a source project.
        /// Entries are allowed only for .PrjPcb sources. For the PCB direction with a .PrjPcb or
        /// .PrjMbd source, a board file name must be set and must exist after being resolved
        /// against the server document's path. Example: a module from X.PrjMbd with no board file
        /// name gives false for PCB and true for SCH.
        /// </summary>
        private bool CanCrossprobe(CrossProbeDirection direction)
        {
            if (ui.Editing.SelectedItems == null) return false;

            var selectedItems = ui.Editing.SelectedItems;

            if (selectedItems.IsNullOrEmpty() || selectedItems.Length > 1 ||
                !crossprobeItemTypes.Contains(selectedItems[0].ItemType))
                return false;

            var selectedItem = selectedItems.First();

            var moduleDocumentItem = selectedItem is ModuleDocumentItem
                ? (ModuleDocumentItem)selectedItem
                : (ModuleDocumentItem)((ModuleEntryDocumentItem)selectedItem).Parent;

            var sourceDocumentData = moduleDocumentItem.LogicalObject.Source;

            if (string.IsNullOrEmpty(sourceDocumentData?.SourceProject)) return false;

            // The extension check ignores case, so ".PRJPCB" and ".prjpcb" both match.
            if (Path.GetExtension(sourceDocumentData.SourceProject).ToLower() != (".PrjPcb").ToLower() &&
                    (selectedItem as ModuleEntryDocumentItem) != null)
                return false;

            if (direction == CrossProbeDirection.PCB)
            {
                if (Path.GetExtension(sourceDocumentData.SourceProject).ToLower() == (".PrjPcb").ToLower() ||
                    Path.GetExtension(sourceDocumentData.SourceProject).ToLower() == (".PrjMbd").ToLower())
                {
                    if (string.IsNullOrEmpty(sourceDocumentData.BoardFileName)) return false;
                    return File.Exists(PathHelper.GetAbsolutePath(ui.ServerDocument.GetFileName(), sourceDocumentData.BoardFileName));
                }
            }

            return true;
        }

        /// <summary>
        /// MBA goes to the inheritor document for any selected item. Other directions go to the
        /// source document for a module and to the source component for anything else, which is
        /// cast to ModuleEntryDocumentItem.
        /// </summary>
        public void Crossprobe(CrossProbeDirection direction)
        {
            var selectedItem = ui.Editing.SelectedItems?.FirstOrDefault();
            if (selectedItem == null) return;

            if (direction == CrossProbeDirection.MBA)
            {
                CrossprobeToInheritorDocumentComponent(selectedItem);
            }
            else
            {
                if (selectedItem is ModuleDocumentItem)
                {
                    CrossprobeToSourceDocument(direction, selectedItem);
                }
                else
                {
                    CrossprobeToSourceDocumentComponent(direction, selectedItem);
                }
            }
        }

        /// <summary>
        /// Only items that carry a logical object are forwarded to the crossprobe helper; other
        /// items are ignored.
        /// </summary>
        private void CrossprobeToInheritorDocumentComponent(DrawingDocumentItem selectedItem)
        {
            var logicalDataHolder = selectedItem as ILogicalDataHolder;
            if (logicalDataHolder is ILogicalDataHolder)
            {
                CrossProbeHelper.CrossprobeToInheritDocumentComponent(ui.ServerDocument, logicalDataHolder.LogicalObject);
            }
        }

        /// <summary>
        /// Probes the first part of the entry's logical object, found through the parent module's
        /// source data. It does nothing when the source project is empty or the entry has no parts.
        /// </summary>
        private void CrossprobeToSourceDocumentComponent(CrossProbeDirection direction, DrawingDocumentItem selectedItem)
        {
            var entry = (ModuleEntryDocumentItem)selectedItem;
            var sourceDocumentData = ((ModuleDocumentItem)entry.Parent).LogicalObject.Source;
            if (string.IsNullOrEmpty(sourceDocumentData?.SourceProject)) return;

            var parts = entry.LogicalObject.GetParts();
            var partToProbe = parts?.FirstOrDefault();

            if (partToProbe != null)
            {
                CrossProbeHelper.CrossprobeToSourceComponent(ui.ServerDocument, sourceDocumentData, partToProbe, direction);
            }
        }

        /// <summary>
        /// For sources that are not .PrjPcb, the request is redirected to a library. PCB becomes
        /// PCB_LIB and any other direction becomes SCH_LIB.
        /// </summary>
        private void CrossprobeToSourceDocument(CrossProbeDirection direction, DrawingDocumentItem selectedItem)
        {
            var sourceDocumentData = ((ModuleDocumentItem)selectedItem).LogicalObject.Source;
            if (string.IsNullOrEmpty(sourceDocumentData?.SourceProject)) return;

            CrossProbeDirection requestDirection = direction;
            if (Path.GetExtension(sourceDocumentData.SourceProject).ToLower() != (".PrjPcb").ToLower())
            {
                requestDirection = (direction == CrossProbeDirection.PCB)
                    ? CrossProbeDirection.PCB_LIB
                    : CrossProbeDirection.SCH_LIB;
            }

            CrossProbeHelper.CrossprobeToSourceDocument(ui.ServerDocument, sourceDocumentData, requestDirection);
        }

        #endregion

        #region Placement of Integrated Library Parts

        /// <summary>
        /// A connection qualifies when its logical connection can contain components; any other
        /// item qualifies when it carries a logical object that can contain components.
        /// </summary>
        private bool CanAddPartToItem(DrawingDocumentItem documentItem)
        {
            var connection = documentItem as ConnectionDocumentItemBase;
            if (connection != null)
            {
                return connection.GetLogicalConnection() is IContainer<Component>;
            }

            var component = documentItem as ILogicalDataHolder;

            return component != null && component.LogicalObject is IContainer<Component>;
        }

        private IEnumerable<DrawingDocumentItem> GetCandidatesToAddPart()
        {
            // An absent selection yields an empty sequence instead of null.
            return ui.Editing.SelectedItems?.Where(item => CanAddPartToItem(item)) ?? Enumerable.Empty<DrawingDocumentItem>();
        }


        /// <summary>
        /// Enabled only for exactly one candidate, while PlaceIntegratedComponent itself works with
        /// any non-empty candidate set.
        /// </summary>
        public bool CanPlaceIntegratedComponent(string parameters)
        {
            var allowedItemsToAdd = GetCandidatesToAddPart();

            return allowedItemsToAdd.Count() == 1;
        }

        /// <summary>
        /// All items must belong to a single drawing document, because Single throws otherwise.
        /// Each item gets its own recursive clone with fresh ids from the logical document's
        /// generator. The collected commands run inside one transaction, which is rolled back on
        /// any exception before the exception is rethrown.
        /// </summary>
        private void PutComponentToDocumentItems(Component component, DrawingDocumentItem[] documentItems)
        {
            var drawingDocument = (from item in documentItems select item.Document).Distinct().Single();

            var objectCreator = new EcoObjectCreator(drawingDocument);
            // The creator needs its imports satisfied before it can build commands.
            componentCompositionService.SatisfyImportsOnce(objectCreator);

            var commandBuilder = new LogicalCommandBuilder(propertyCommandService);
            drawingDocument.CommandContext.BeginTransaction();

            try
            {
                foreach (DrawingDocumentItem documentItem in documentItems)
                {
                    var clonedComponent = (Component)component.CloneRecursive(drawingDocument.LogicalDocument.GenObjectId);
                    objectCreator.PutComponentToDocumentItem(clonedComponent, documentItem, commandBuilder);
                }

                drawingDocument.CommandContext.Execute(commandBuilder.Commands);
                drawingDocument.CommandContext.CommitTransaction();
            }
            catch
            {
                drawingDocument.CommandContext.RollbackTransaction();
                throw;
            }
        }

        public void PlaceIntegratedComponent(string parameters)
        {
            var allowedItemsToAdd = GetCandidatesToAddPart().ToArray();

            // No candidates means nothing is created, so ComponentCreator is not called for an
            // unusable selection.
            if (!allowedItemsToAdd.Any()) return;

            // A null component from the parameters ends the call quietly, without opening a
            // transaction.
            var component_ = ComponentCreator.CreateComponent(parameters);

            if (component_ != null)
            {
                PutComponentToDocumentItems(component_, allowedItemsToAdd);
            }
        }

        #endregion

        /// <summary>
        /// Yields the logical modules behind the selected module items; other selected item types
        /// are skipped, and no selection gives an empty sequence.
        /// </summary>
        private IEnumerable<Module> GetSelectedModules()
            => ui.Editing.SelectedItems?.OfType<ModuleDocumentItem>().Select(mi => mi.LogicalObject) ?? Enumerable.Empty<Module>();
        
        /// <summary>
        /// Compare is always enabled, except that Mode=Selected requires at least one selected
        /// module.
        /// </summary>
        public bool CanCompare(string parameters)
        {
            if (!string.IsNullOrEmpty(parameters))
            {
                var parameterList = new ParameterList(parameters);
                var mode = parameterList.FindParameter("Mode");

                if (mode != null && mode.Value.SameText("Selected"))
                {
                    return GetSelectedModules().Any();
                }
            }

            return true;
        }

        public void Compare(string parameters, IServerDocumentView view)
        {
            // Remove "Mode" parameter because it overlaps call command's one and forses to run with "Mode"="Selected"
            // instead of what specified.

            // "Sources" parameter is required to force compare exactly selected modules
            if (!string.IsNullOrEmpty(parameters))
            {
                var parameterList = new ParameterList(parameters);
                
                // If there are selected modules then to compare only these modules
                var mode = parameterList.FindParameter("Mode");
                if (mode != null && mode.Value.SameText("Selected"))
                {
                    parameterList.RemoveParameter(mode.Name);

                    // Ids are joined with semicolons, for example two selected modules with ids A
                    // and B give Sources "A;B".
                    string idList = string.Join(";", GetSelectedModules().Select(m => m.Id));
                    parameterList.AddParameter("Sources", idList);

                    parameters = parameterList.ToString();
                }
            }

            // The possibly rewritten parameters are routed to the workspace manager's Compare
            // command together with the calling view.
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:Compare", parameters, view);
        }

        /// <summary>
        /// Flips go through the move service with the document's command context, the same as
        /// rotation.
        /// </summary>
        public void FlipByX()
        {
            itemMoveService.FlipByX(ui.Editing.SelectedItems, ui.DrawingDocument.CommandContext);
        }

        public void FlipByY()
        {
            itemMoveService.FlipByY(ui.Editing.SelectedItems, ui.DrawingDocument.CommandContext);
        }

        public bool CanFlipByX
             => itemMoveService.CanFlipByX(ui.Editing.SelectedItems);

        public bool CanFlipByY
            => itemMoveService.CanFlipByY(ui.Editing.SelectedItems);

        /// <summary>
        /// Guarded the same way as deletion: nothing happens while an item editor is active or when
        /// there is no selection.
        /// </summary>
        public void RotateSelection(bool clockwise)
        {
            if (!ui.Editing.IsItemEditorActive && ui.Editing.SelectedItems != null)
                itemMoveService.Rotate(ui.Editing.SelectedItems, clockwise, ui.DrawingDocument.CommandContext);
        }

        public bool CanRotate 
            => itemMoveService.CanRotate(ui.Editing.SelectedItems);

        #region Arc and Region placement modes


        /// <summary>
        /// Arc, three-point arc and region use the same interactive creation as the other Insert
        /// methods.
        /// </summary>
        public void InsertArc()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Arc);
        }
        public void InsertArc3PointArc()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Arc3);
        }
        public void InsertRegion()
        {
            ui.Editing.StartDrawingItemInteractiveCreation(DrawingDocumentItemType.Region);
        }


        #endregion


    }
}
