/*
 * Collects the sheet symbols, lines and net items found on a blanket and serves them through the
 * IBlanket count-and-index queries. Callers add items, then call the sort methods before reading
 * if they want ordered results, while net items keep the order they were added in. The owner
 * document is looked up through the supplied provider from the blanket's schematic id and this
 * adapter's hierarchy path.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_SchDataModel;
using RT_Workspace;
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class BlanketAdapter : BaseAdapter, IBlanket
    {
        private readonly List<SheetSymbolAdapter> sheetSymbols = new List<SheetSymbolAdapter>();
        private readonly List<LineAdapter> lines = new List<LineAdapter>();
        private readonly List<NetItemAdapter> netItems = new List<NetItemAdapter>();
        private readonly Blanket blanket;
        private readonly HierarchyPath hierarchyPath;
        private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider;

        public BlanketAdapter(Layer3Id id, Blanket blanket, HierarchyPath hierarchyPath,
            Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider)
            : base(id)
        {
            this.blanket = blanket;
            this.hierarchyPath = hierarchyPath;
            this.ownerDocumentProvider = ownerDocumentProvider;
        }

        internal override IDMObjectType ObjectType() => IDMObjectType.eBlanket;

        public void AddSheetSymbol(SheetSymbolAdapter sheetSymbol)
        {
            sheetSymbols.Add(sheetSymbol);
        }

        /// <summary>
        /// Adding does not sort, so this must run after the last AddSheetSymbol call for indexes to
        /// follow the comparer order.
        /// </summary>
        public void SortSheetSymbols()
        {
            sheetSymbols.Sort(SheetSymbolAdapter.Compare);
        }

        public void AddLines(IEnumerable<LineAdapter> lines)
        {
            this.lines.AddRange(lines);
        }

        public void SortLines()
        {
            lines.Sort(LineAdapter.Compare);
        }

        public void AddNetItems(IEnumerable<NetItemAdapter> netItems)
        {
            this.netItems.AddRange(netItems);
        }

        public override string DM_LongDescriptorString() => DM_ObjectKindString();

        /// <summary>
        /// Resolved on every call rather than cached, so what comes back each time is up to the
        /// provider.
        /// </summary>
        public override IDocument DM_OwnerDocument() => ownerDocumentProvider.Invoke(blanket.GetSchematicId(), hierarchyPath);

        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eBlanketObject;

        public override ISchDataObject GetSourceObject() => blanket.SchData;

        public int DM_SheetSymbolCount() => sheetSymbols.Count;

        public int DM_LineCount() => lines.Count;

        public int DM_NetItemCount() => netItems.Count;

        /// <summary>
        /// The index must lie between zero and the matching count minus one; the list indexer
        /// throws otherwise.
        /// </summary>
        public ISheetSymbol DM_SheetSymbols(int argIndex) => sheetSymbols[argIndex];

        public ILine DM_Lines(int argIndex) => lines[argIndex];

        public INetItem DM_NetItems(int argIndex) => netItems[argIndex];
    }
}
