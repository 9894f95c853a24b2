using System;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.Highlighter
{
    /// <summary>
    /// Finds the compiled net object (DM object) that stands for a schematic object: its net item
    /// inside a net, matched by the schematic handle, or, for a bus given no net, the document net
    /// carrying its handle.
    /// </summary>
    public partial class SchObjectsResolver
    {
        public IDMObject Resolve(IGraphicalObject graphicalObject, INet net, IDocument document)
        {
            if (graphicalObject == null)
            {
                return null;
            }

            if (net == null)
            {
                // Without a net the object is looked for among the document's nets.
                return document == null
                    ? null
                    : ResolveSchObject(graphicalObject.GetState_Handle(), document.DM_NetCount(), i => document.DM_Nets(i));
            }

            switch (graphicalObject)
            {
                case ISchSheetSymbol sheetSymbol:
                    return ResolveSchObject(sheetSymbol, net);
                case ISchHarnessConnector harnessConnector:
                    return ResolveSchObject(harnessConnector, net);
                case IBasicEntry entry:
                    return ResolveSchObject(entry, net);
            }

            string handle = graphicalObject.GetState_Handle();
            return ResolveSchObject(handle, net.DM_PinCount(), i => net.DM_Pins(i))
                   ?? ResolveSchObject(handle, net.DM_PortCount(), i => net.DM_Ports(i))
                   ?? ResolveSchObject(handle, net.DM_NetLabelCount(), i => net.DM_NetLabels(i))
                   ?? ResolveSchObject(handle, net.DM_PowerObjectCount(), i => net.DM_PowerObjects(i))
                   ?? ResolveSchObject(handle, net.DM_CrossSheetConnectorCount(), i => net.DM_CrossSheetConnectors(i))
                   ?? ResolveSchObject(handle, net.DM_LineCount(), i => net.DM_Lines(i), checkIsInferredObject: true);
        }

        /// <summary>
        /// Sheet entries are net items of their net; harness entries are not listed in nets and
        /// resolve to nothing.
        /// </summary>
        private IDMObject ResolveSchObject(IBasicEntry entry, INet net)
        {
            if (entry == null || net == null || entry is ISchHarnessEntry)
            {
                return null;
            }

            return ResolveSchObject(entry.GetState_Handle(), net.DM_SheetEntryCount(), i => net.DM_SheetEntrys(i));
        }
    }
}
