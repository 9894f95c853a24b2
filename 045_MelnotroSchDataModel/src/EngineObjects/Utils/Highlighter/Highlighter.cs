/*
 * Finds the net on a given document that a schematic graphical object belongs to. Each lookup
 * builds a SchObjectsResolver over the server document, scans the document's nets or harness nets
 * by index, and returns the first net for which the resolver yields a matching item. Buses whose
 * object id is exactly the bus id take a separate path and are resolved directly against the
 * document. Blankets also take their own path and are matched through the item handles they list.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using RT_ClientServerInterface;
using RT_Workspace;
using SCHInterfaces;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.Highlighter
{
    public class Highlighter
    {
        private readonly IServerDocument serverDocument;

        public Highlighter(IServerDocument serverDocument)
        {
            this.serverDocument = serverDocument;
        }

        public INet HarnessNetOnDocumentForGraphicalObject(IGraphicalObject graphicalObject, IDocument document)
        {
            var harnessNetCount = document.DM_HarnessNetCount();

            var schObjectResolver = new SchObjectsResolver(serverDocument);
            // Signal harnesses must resolve to a line and other objects to a net item. In both
            // cases items marked as inferred from a harness are skipped, and null is returned when
            // no harness net matches.
            if (graphicalObject is ISchSignalHarness)
                for (var i = 0; i < harnessNetCount; i++)
                {
                    var net = document.DM_HarnessNets(i);
                    if (schObjectResolver.Resolve(graphicalObject, net, null) is ILine netItem && !netItem.DM_IsInferredFromHarness())
                        return net;
                }
            else
                for (var i = 0; i < harnessNetCount; i++)
                {
                    var net = document.DM_HarnessNets(i);
                    if (schObjectResolver.Resolve(graphicalObject, net, null) is INetItem netItem && !netItem.DM_IsInferredFromHarness())
                        return net;
                }

            return null;
        }

        public INet FirstNetOnDocumentForGraphicalObject(IGraphicalObject graphicalObject, IDocument document)
        {
            var schObjectResolver = new SchObjectsResolver(serverDocument);

            // The object-id check excludes objects that implement ISchBus but report a different
            // id; those fall through to the general net scan.
            if (graphicalObject is ISchBus bus && bus.GetState_ObjectId() == Rt_Schematic.TObjectId.eBus)
                return schObjectResolver.Resolve(bus, null, document) as INet;

            if (graphicalObject is ISchBlanket blanket)
                return DMNets_ForBlanketOnDocument(blanket, document).FirstOrDefault();

            var netCount = document.DM_NetCount();
            for (var i = 0; i < netCount; i++)
            {
                var net = document.DM_Nets(i);
                if (schObjectResolver.Resolve(graphicalObject, net, null) != null)
                    return net;
            }
            return null;
        }

        /// <summary>
        /// Returns true when itemHandle equals, ignoring case, the schematic handle of any of the
        /// first count objects returned by getObjectHandle. A null or empty handle never matches.
        /// </summary>
        private bool ItemInBlanket(string itemHandle, int count, System.Func<int, IDMObject> getObjectHandle)
        {
            if (string.IsNullOrEmpty(itemHandle))
                return false;

            for (int i = 0; i < count; i++)
            {
                if (string.Equals(itemHandle, getObjectHandle.Invoke(i).DM_SchHandle(), System.StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Lazily yields the document's nets that hold items listed by the blanket. Each net map is
        /// iterated with a net-item-handle filter against the blanket's item set. A non-segment hit
        /// yields the net at once. A segment yields the net once for each vertex whose handle check
        /// passes, so the same net can be yielded more than once.
        /// </summary>
        private IEnumerable<INet> DMNets_ForBlanketOnDocument(ISchBlanket blanket, IDocument document)
        {
            var blanketItemCount = blanket.GetState_Count();
            var blanketItems = new System.Collections.Generic.HashSet<string>();
            for (int j = 0; j < blanketItemCount; j++)
                blanketItems.Add(blanket.GetState_Items(j));

            for (int i = 0; i < document.DM_NetCount(); i++)
            {
                var net = document.DM_Nets(i);

                var iterator = new SchIterator(net.DM_GetNetMapEx(), Rt_Schematic.TObjectAttribute.eNetMapLine_NetItemHandle, blanketItemCount, blanketItems);

                foreach (ISchDataObject schChild in iterator)
                {
                    if (schChild is ISegment segmentItem)
                    {
                        // Vertices are 1-based. For a 3-vertex segment, j=1 and j=2 check the
                        // segment handle at the net index of that vertex, and j=3 checks the final
                        // vertex handle. An index of -1 means the vertex is not in the net and is
                        // skipped.
                        for (var j = 1; j <= segmentItem.GetCount(); j++)
                        {
                            var index = net.DM_GetIndexForVertex(segmentItem, j);
                            if (index > -1 &&
                                ((j < segmentItem.GetCount() && ItemInBlanket(net.DM_Segments(index).DM_SegmentHandle(), blanketItemCount, (z) => blanket.DM_Items(z))) ||
                                 (j == segmentItem.GetCount() && ItemInBlanket(net.DM_Vertices(index).DM_VertexHandle(), blanketItemCount, (z) => blanket.DM_Items(z)))))
                                yield return net;
                        }
                    }
                    else
                        yield return net;
                }
            }
            yield break;
        }
    }
}
