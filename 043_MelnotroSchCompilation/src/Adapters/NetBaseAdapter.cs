/*
 * Base class for net adapters. While a net is built, it collects the net's lines, items, removed
 * items, directive objects and removed harness entries; FinishInitialization then sorts them and
 * picks the net's electrical type. Scope, comparison order and the bounding rectangle are all
 * derived from these collections. Results that depend on item order, such as Compare's first-item
 * tie-break and the electrical type, assume FinishInitialization has run after the last add. The
 * copy constructor shares the source net's collection objects instead of duplicating them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Compilation.Adapters.Comparators;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_Schematic;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;
using Math = System.Math;

namespace Melnotro.Sch.Compilation.Adapters
{
    public abstract class NetBaseAdapter : BaseAdapter
    {
        private readonly Func<SignalInfo, DocumentBaseAdapter> ownerDocumentProvider;

        protected List<LineAdapter> Lines { get; } = new List<LineAdapter>();

        protected IDMObjectsList Items { get; } = new IDMObjectsList();

        protected IDMObjectsList RemovedItems { get; } = new IDMObjectsList();

        public SignalInfo Signal { get; }

        protected List<NetItemDirectiveAdapter> DirectiveObjects { get; } = new List<NetItemDirectiveAdapter>();

        protected List<NetItemHarnessEntryAdapter> RemovedHarnessEntries { get; } = new List<NetItemHarnessEntryAdapter>();

        protected ProjectAdapter Project { get; }

        /// <summary>
        /// Stays eElectricHiZ unless FinishInitialization finds a port, a sheet entry or a pin to
        /// take the type from.
        /// </summary>
        protected TPinElectrical ElectricalType { get; private set; } = TPinElectrical.eElectricHiZ;

        /// <summary>
        /// The delegate is called on every access, so the document is looked up from Signal each
        /// time rather than stored.
        /// </summary>
        protected DocumentBaseAdapter OwnerDocument => ownerDocumentProvider(Signal);

        protected NetBaseAdapter(Layer3Id id, SignalInfo signal, ProjectAdapter project, Func<SignalInfo, DocumentBaseAdapter> ownerDocumentProvider)
            : base(id)
        {
            Signal = signal;
            Project = project;
            this.ownerDocumentProvider = ownerDocumentProvider;
        }

        /// <summary>
        /// The new adapter refers to the same list objects as netBase. Adding a line or item
        /// through either one changes both, and ElectricalType is copied as it stands at this
        /// moment.
        /// </summary>
        protected NetBaseAdapter(Layer3Id id, NetBaseAdapter netBase)
            : base(id, netBase)
        {
            Signal = netBase.Signal;
            Project = netBase.Project;
            Lines = netBase.Lines;
            Items = netBase.Items;
            RemovedItems = netBase.RemovedItems;
            DirectiveObjects = netBase.DirectiveObjects;
            RemovedHarnessEntries = netBase.RemovedHarnessEntries;
            ElectricalType = netBase.ElectricalType;
            ownerDocumentProvider = netBase.ownerDocumentProvider;
        }

        /// <summary>
        /// Orders by the BaseAdapter ordering, then by item count descending, then by removed-item
        /// count descending, then by the owner document and location of each net's first item. For
        /// example, nets with 3 and 5 items give 5 - 3 = 2, so the 5-item net sorts first. The
        /// result is 0 when either net has no items at all.
        /// </summary>
        public static int Compare(NetBaseAdapter netBase1, NetBaseAdapter netBase2)
        {
            int num = BaseAdapter.Compare(netBase1, netBase2);
            if (num != 0) return num;
            num = netBase2.Items.Count() - netBase1.Items.Count();
            if (num != 0) return num;
            num = netBase2.RemovedItems.Count() - netBase1.RemovedItems.Count();
            if (num != 0) return num;
            BaseAdapter left = netBase1.FirstOrDefaultItem();
            BaseAdapter right = netBase2.FirstOrDefaultItem();
            if (left != null && right != null)
            {
                num = CompareOwnerDocuments(left, right);
                if (num == 0)
                    return BaseAdapter.CompareLocations(left, right);
                return num;
            }
            return 0;
        }

        public IReadOnlyList<LineAdapter> GetLines()
        {
            return Lines;
        }

        public IReadOnlyList<NetItemDirectiveAdapter> GetDirectiveObjects()
        {
            return DirectiveObjects;
        }

        public void AddLine(LineAdapter line)
        {
            Lines.Add(line);
        }

        public virtual void AddItem(NetItemAdapter item)
        {
            Items.Add(item);
        }

        public void AddRemovedItem(NetItemAdapter removedItem)
        {
            RemovedItems.Add(removedItem);
        }

        public void AddDirectiveObject(NetItemDirectiveAdapter directiveObject)
        {
            DirectiveObjects.Add(directiveObject);
        }

        public void AddRemovedHarnessEntry(NetItemHarnessEntryAdapter removedHarnessEntry)
        {
            RemovedHarnessEntries.Add(removedHarnessEntry);
        }

        public void FinishInitialization()
        {
            Lines.Sort(LineAdapter.Compare);
            SortItems();
            SortRemovedItems();
            DirectiveObjects.Sort(NetItemAdapter.Compare);
            RemovedHarnessEntries.Sort(NetItemAdapter.Compare);
            // Priority is port first, then sheet entry, then pin. Ports and sheet entries are also
            // looked for among removed items, but pins only among active items.
            if (FirstOrDefaultItem(IDMObjectType.ePort) is NetItemPortAdapter netItemPortAdapter)
            {
                ElectricalType = netItemPortAdapter.InputOutputType;
            }
            else if (FirstOrDefaultItem(IDMObjectType.eSheetEntry) is NetItemSheetEntryAdapter netItemSheetEntryAdapter)
            {
                ElectricalType = netItemSheetEntryAdapter.InputOutputType;
            }
            else if (Items.FirstOrDefault(IDMObjectType.ePin) is NetItemPinAdapter netItemPinAdapter)
            {
                ElectricalType = netItemPinAdapter.ElectricalType;
            }
        }

        private void SortItems()
        {
            // Each object type is sorted separately: pins with the pin-specific comparator and all
            // other listed types with the general net-item comparator.
            Items.Sort(IDMObjectType.ePin, NetItemPinAdaptersComparator.Instance);
            Items.Sort(IDMObjectType.eLabel, NetItemAdaptersComparator.Instance);
            Items.Sort(IDMObjectType.eCrossSheet, NetItemAdaptersComparator.Instance);
            Items.Sort(IDMObjectType.ePort, NetItemAdaptersComparator.Instance);
            Items.Sort(IDMObjectType.ePowerObject, NetItemAdaptersComparator.Instance);
            Items.Sort(IDMObjectType.eSheetEntry, NetItemAdaptersComparator.Instance);
        }

        private void SortRemovedItems()
        {
            // Only pins, ports and sheet entries are sorted among removed items. Other removed
            // types keep their insertion order.
            RemovedItems.Sort(IDMObjectType.ePin, NetItemPinAdaptersComparator.Instance);
            RemovedItems.Sort(IDMObjectType.ePort, NetItemAdaptersComparator.Instance);
            RemovedItems.Sort(IDMObjectType.eSheetEntry, NetItemAdaptersComparator.Instance);
        }

        private BaseAdapter FirstOrDefaultItem()
        {
            // Falls back to the first removed item when the net has no active items, and returns
            // null only when both lists are empty.
            return Items.FirstOrDefault() ?? RemovedItems.FirstOrDefault();
        }

        private BaseAdapter FirstOrDefaultItem(IDMObjectType objectType)
        {
            return Items.FirstOrDefault(objectType) ?? RemovedItems.FirstOrDefault(objectType);
        }

        protected TNetScope GetScope()
        {
            // A port, whether active or removed, makes the net global. Otherwise an active power
            // object makes it a power net, and anything else is local.
            if (Items.Any(IDMObjectType.ePort) || RemovedItems.Any(IDMObjectType.ePort))
            {
                return TNetScope.eNetScopeGlobal;
            }

            if (Items.Any(IDMObjectType.ePowerObject))
            {
                return TNetScope.eNetScopePower;
            }

            return TNetScope.eNetScopeLocal;
        }

        protected bool IsLocal()
        {
            // True exactly when GetScope would return eNetScopeLocal.
            if (!Items.Any(IDMObjectType.ePort) && !RemovedItems.Any(IDMObjectType.ePort))
            {
                return !Items.Any(IDMObjectType.ePowerObject);
            }
            return false;
        }

        /// <summary>
        /// Widens rect to take in the point. Bottom tracks the smallest y and Top the largest y.
        /// </summary>
        private void ProcessPoint(ref rt_basic.TRect rect, int x, int y)
        {
            if (rect.Left > x)
                rect.Left = x;
            if (rect.Right < x)
                rect.Right = x;
            if (rect.Bottom > y)
                rect.Bottom = y;
            if (rect.Top < y)
                rect.Top = y;
        }

        private rt_basic.TRect BoundingRectangleFromNetItems()
        {
            int num = Items.Count();
            // A net with no items, or with no item whose source object is graphical, gets a
            // default empty rectangle.
            if (num == 0)
                return new rt_basic.TRect();

            var boundingRectangleCalculator = new BoundingRectangleCalculator(true, true, true);
            for (int i = 0; i < num; i++)
            {
                if (Items.Get(i).GetSourceObject() is ISchDataGraphicalObject obj)
                    boundingRectangleCalculator.ProcessObject(obj);
            }

            if (!boundingRectangleCalculator.IsEmpty())
            {
                return boundingRectangleCalculator.GetRect();
            }

            return new rt_basic.TRect();
        }

        public override IDocument DM_OwnerDocument()
        {
            return OwnerDocument;
        }

        public override rt_basic.TRect DM_BoundingRectangle()
        {
            // Nets without wire segments fall back to the extent of their items' graphics.
            if (Lines.Count == 0)
            {
                return BoundingRectangleFromNetItems();
            }

            int num = 0;
            rt_basic.TRect rect = default;
            BoundingRectangleCalculator.ClearRect(out rect);
            foreach (LineAdapter line in Lines)
            {
                ProcessPoint(ref rect, line.DM_LX(), line.DM_LY());
                ProcessPoint(ref rect, line.DM_HX(), line.DM_HY());
                // The widest line's width, cast to int, becomes an index into the width tables.
                // For example, segments of widths 0 and 2 give index 2.
                num = Math.Max(num, (int)line.Connection.SchData.GetLineWidth());
            }

            // Bus-width signals are expanded by the bus line width for that index, and all other
            // signals by the ordinary line width. Only the widest segment's value is applied
            // around the whole rectangle.
            int num2 = Signal.Context is WideSignalContext
                ? RtSchematicExt.BusLineWidthArray[num]
                : RtSchematicExt.LineWidthArray[num];

            BoundingRectangleCalculator.ExpandRectangle(ref rect, num2);
            return rect;
        }

        public override rt_basic.TRect DM_BoundingRectangle_Full()
        {
            // The full bounding rectangle is the same as the ordinary one.
            return DM_BoundingRectangle();
        }
    }
}
