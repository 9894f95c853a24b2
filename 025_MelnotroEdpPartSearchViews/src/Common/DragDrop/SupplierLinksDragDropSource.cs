/*
 * Drag source for supplier links. It maps each manufacturer part to its supplier parts, and
 * MakeRequest passes that map on as a SupplierLinksDragDropRequest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public class SupplierLinksDragDropSource : DragDropSourceBase
    {
        public IDictionary<ManufacturerPart, IEnumerable<SupplierPart>> SupplierLinks { get; }

        public SupplierLinksDragDropSource(IBusyIndicator busyIndicator, Func<Bitmap> dragImageCreator,
            IDictionary<ManufacturerPart, IEnumerable<SupplierPart>> supplierLinks)
            : base(busyIndicator, dragImageCreator)
        {
            SupplierLinks = supplierLinks;
        }

        /// <summary>
        /// Returns null only when the map itself is null. The dictionary is handed over as the same
        /// reference, and the drag image is built on each call.
        /// </summary>
        public SupplierLinksDragDropRequest MakeRequest(UIElement sourceElement)
        {
            if (SupplierLinks == null)
            {
                return null;
            }
            return new SupplierLinksDragDropRequest
            {
                SupplierLinks = SupplierLinks,
                Source = new DragDropSourceContext(DragImageCreator?.Invoke(), sourceElement)
            };
        }
    }
}
