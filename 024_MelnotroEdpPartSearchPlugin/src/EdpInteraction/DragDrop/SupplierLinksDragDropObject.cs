/*
 * Builds a COM drag-drop object that offers supplier parts to the host. The supplier links of an
 * export request are expanded into pairs, and each pair is wrapped in a SupplierPart. The host
 * then reads the parts by index and count. Drag image and source window come from the request's
 * source when it is a drag-drop request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl;
using RT_DragDrop;
using RT_SupplyChain;
using SupplierPart = Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl.SupplierPart;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DragDrop
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SupplierLinksDragDropObject : DragDropObject, IDragDropSupplierParts
    {
        private readonly List<SupplierPart> parts;

        public SupplierLinksDragDropObject(SupplierLinksExportRequest request)
        {
            // Each pair's key is passed as the manufacturer part and its value as the supplier
            // part, in the order the SupplierPart constructor takes them.
            var result = request.SupplierLinks.Rollout()
                .Select(item => new SupplierPart(item.Key, item.Value));

            // Runs the query once, so that later counting and indexing use one fixed list and do
            // not build new wrappers on each call.
            parts = result.ToList();

            if (request is IDragDropRequest ddRequest)
            {
                this.SetDragImage(ddRequest.Source.DragImage);
                this.SetSourceWindow(ddRequest.Source.UiElement);
            }
        }

        public ISupplierPart GetSupplierPart(int index) => parts[index];

        public int SupplierPartsCount() => parts.Count;
    }
}
