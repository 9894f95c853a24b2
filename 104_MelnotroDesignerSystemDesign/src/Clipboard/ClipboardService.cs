/*
 * Copies, cuts and pastes drawing items through the Windows clipboard by way of a throwaway
 * document. Copying filters the selection, clones it with CloneHelper into a fresh one-page
 * document, serializes that document through the imported serialization service and stores the
 * bytes as a Base64 string under a private clipboard format. Pasting reverses this: it decodes and
 * loads the document, clones its first page's items into the target document, and adds their
 * logical objects and the items in one MultiCommand run by the target's command context. Cutting
 * is a copy followed by deletion through the UI actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Module;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Module.Entry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Note;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.PowerPort;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Commands.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Calculated;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.Interfaces.DesignChecker.Errors;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Calculated;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Items.Connection;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Clipboard
{
    [Export(typeof (IClipboardService))]
    public class ClipboardService : IClipboardService
    {
        /// <summary>
        /// Custom format name under which the Base64 text is stored, checked and read;
        /// CanPasteFromClipboard, CopyToClipboard and PasteFromClipboard all use this one name.
        /// </summary>
        private const string DrawingItemsDataFormat = "MelnotroSystemDesignItems";

        /// <summary>
        /// Document parameter that carries the source document's file name inside the temporary
        /// document and is read back when pasting.
        /// </summary>
        private const string FileNameParameterName = "__ClipboardSourceFileName";

        /// <summary>
        /// Item types whose cloned logical object is also added as a root of the temporary logical
        /// document during copy.
        /// </summary>
        private readonly DrawingDocumentItemType[] logicalRootHolders = new[]
        {
            DrawingDocumentItemType.Module,
            DrawingDocumentItemType.PowerPort,
            DrawingDocumentItemType.ConnectionGroup
        };

        /// <summary>
        /// Types dropped outright from every selection before copying, whatever else is selected.
        /// </summary>
        private readonly DrawingDocumentItemType[] restricted = new[]
        {
            DrawingDocumentItemType.Connection,
            DrawingDocumentItemType.ConnectionPoint,
            DrawingDocumentItemType.ConnectionGroup
        };

        /// <summary>
        /// Types kept only when their Parent is in the selection too; see RemoveParentlessItems.
        /// </summary>
        private readonly DrawingDocumentItemType[] parentlessRestricted = new[]
        {
            DrawingDocumentItemType.ModuleEntry,
            DrawingDocumentItemType.LinkedProperty
        };

        [Import] private IDataSerializationService dataSerializationService;

        public bool CanPasteFromClipboard(DrawingDocumentPage drawingDocumentPage)
        {
            return System.Windows.Clipboard.ContainsData(DrawingItemsDataFormat);
        }

        public void CopyToClipboard(IEnumerable<DrawingDocumentItem> itemsToClone)
        {
            var itemsToCopy = itemsToClone.ToList();
            itemsToCopy = itemsToCopy.Where(i => !restricted.Contains(i.ItemType)).ToList();
            itemsToCopy = RemoveParentlessItems(itemsToCopy);
            // When filtering leaves nothing, the clipboard keeps its current content untouched.
            if (!itemsToCopy.Any())
                return;
            var tempDocument = new DrawingDocument(0, new LogicalDocument(0))
            {
                DocumentOptions = new DrawingDocumentOptions {LineStyleSettings = new LineStyleSettings()}
            };
            // The file name is taken from the first remaining item only.
            tempDocument.Parameters.Add(new DrawingDocumentParameter
            {
                Name = FileNameParameterName,
                Value = itemsToCopy.First().Document.FileName
            });
            var page = new DrawingDocumentPage(tempDocument.GenItemId()) {Document = tempDocument};
            tempDocument.Pages.Add(page);
            var oldToNewDrawingItemIdsMap = new Dictionary<int, int>();
            var oldToNewStringElementIdsMap = new Dictionary<string, string>();
            // The clones come back with children included and parents ahead of children; the
            // callback puts each newly cloned logical object straight into the temporary logical
            // document.
            foreach (var hostItem in CloneHelper.CloneItemsToDocument(itemsToCopy,
                tempDocument,
                oldToNewDrawingItemIdsMap,
                oldToNewStringElementIdsMap,
                (obj, doc) => ((LogicalObjectContainer) doc).AddItem(obj)))
            {
                bool hostItemIsDependent;
                if (!PatchDependentItemRelationIdsIfNeeded(hostItem, out hostItemIsDependent))
                    continue;
                page.Add(hostItem);
                // Module, power port and connection group clones also get their logical object
                // registered as a root of the logical document.
                if (logicalRootHolders.Contains(hostItem.ItemType))
                {
                    ((LogicalObjectContainer) tempDocument.LogicalDocument).AddItem(((ILogicalDataHolder) hostItem).LogicalObject);
                }
            }

            using (var ms = new MemoryStream())
            {
                // The whole temporary document is serialized, so the clipboard holds a
                // self-contained document rather than references into the source.
                dataSerializationService.SaveDocument(tempDocument, ms);
                System.Windows.Clipboard.SetData(DrawingItemsDataFormat, Convert.ToBase64String(ms.ToArray()));
            }
        }

        public void CutToClipboard(IDrawingDocumentUI ui, IEnumerable<DrawingDocumentItem> drawingDocumentItems)
        {
            // Copy runs first so the items are serialized before DeleteDrawingItems removes them.
            CopyToClipboard(drawingDocumentItems);
            ui.Actions.DeleteDrawingItems(drawingDocumentItems);
        }

        public IEnumerable<DrawingDocumentItem> PasteFromClipboard(IDrawingDocumentUI ui,
            DrawingDocumentPage targetPage)
        {
            // GetData returns null when the clipboard lacks the format, which makes
            // FromBase64String throw, so call CanPasteFromClipboard first.
            var sourceData = (string) System.Windows.Clipboard.GetData(DrawingItemsDataFormat);
            using (var ms = new MemoryStream())
            {
                var bw = new BinaryWriter(ms);

                bw.Write(Convert.FromBase64String(sourceData));
                bw.Flush();
                // Rewinding after the write lets LoadDocument read from the first byte; without it
                // the read would start at the end of the stream.
                ms.Position = 0;

                var sourceDocument = (DrawingDocument) dataSerializationService.LoadDocument(ms);

                return PasteItemsFromTempDocument(targetPage, sourceDocument);
            }
        }

        private IEnumerable<DrawingDocumentItem> PasteItemsFromTempDocument(DrawingDocumentPage targetPage,
            DrawingDocument tempDocument)
        {
            // Only the first page is read, matching the single page CopyToClipboard writes.
            var sourcePage = tempDocument.Pages.First();
            var targetDocument = targetPage.Document;
            var isCrossDocumentPaste = tempDocument.Parameters.First(x => x.Name == FileNameParameterName).Value !=
                                       targetDocument.FileName;

            var oldToNewDrawingItemIdsMap = new Dictionary<int, int>();
            var oldToNewStringElementIdsMap = new Dictionary<string, string>();
            var logicalObjectsToAdd = new List<BaseLogicalObject>();
            // Logical clones are collected here instead of being added, so they enter the target
            // document only through the command built below.
            var itemsToPaste = CloneHelper.CloneItemsToDocument(sourcePage.Items,
                targetDocument,
                oldToNewDrawingItemIdsMap,
                oldToNewStringElementIdsMap,
                (obj, doc) => logicalObjectsToAdd.Add(obj));
            var items = new List<DrawingDocumentItem>();
            foreach (var hostItem in itemsToPaste)
            {
                bool hostItemIsDependent;
                if (!PatchDependentItemRelationIdsIfNeeded(hostItem, out hostItemIsDependent)
                )
                    continue;
                if (hostItemIsDependent)
                {
                    items.Add(hostItem);
                }
                else
                {
                    // Non-dependent items go to the front in reverse clone order, while Module,
                    // PowerPort and LinkedProperty items go to the back. For clones [note N1,
                    // module M, note N2] the list grows [N1], [N1, M], [N2, N1, M].
                    items.Insert(0, hostItem);
                }
            }
         
            // Logical objects are added before drawing items, and everything is in one
            // MultiCommand, so the paste runs as a single command.
            var cmd = new MultiCommand();
            cmd.AddCommands(logicalObjectsToAdd.Select(obj => new AddOrRemoveLogicalItemCommand(
                targetDocument.LogicalDocument,
                obj)));
            cmd.AddCommands(items.Select(item => new AddOrRemoveDocumentItemCommand(targetPage, item)));
            targetDocument.CommandContext.Execute(cmd);
            // Returns the pasted clones in the order they were added to the page.
            return items;
        }

        /// <summary>
        /// Sorts an item by type: Module, PowerPort and LinkedProperty are dependent, and every
        /// other type is not. The result is true for every type.
        /// </summary>
        private bool PatchDependentItemRelationIdsIfNeeded(DrawingDocumentItem item,
            out bool isDependentItem)
        {
            isDependentItem = true;

            switch (item.ItemType)
            {
                case DrawingDocumentItemType.Module:
                case DrawingDocumentItemType.PowerPort:
                case DrawingDocumentItemType.LinkedProperty:
                    return true;
            }

            isDependentItem = false;
            return true;
        }

        /// <summary>
        /// Drops ModuleEntry and LinkedProperty items whose Parent is not in the list, including
        /// those with a null Parent, so they are never copied without their host. The query is
        /// materialized before any removal, so parents are checked against the unmodified list and
        /// the list is not changed while it is enumerated. Example: [M, E1 under M, E2 under X]
        /// gives [M, E1].
        /// </summary>
        private List<DrawingDocumentItem> RemoveParentlessItems(List<DrawingDocumentItem> drawingDocumentItems)
        {
            var items = drawingDocumentItems.ToList();
            foreach (
                var item in (from item in items
                where parentlessRestricted.Contains(item.ItemType)
                where !items.Contains(item.Parent)
                select item).ToList())
            {
                items.Remove(item);
            }
            return items;
        }
    }
}
