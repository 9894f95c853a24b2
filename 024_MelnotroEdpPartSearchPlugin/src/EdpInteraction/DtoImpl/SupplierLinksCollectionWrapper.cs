/*
 * Flattens a sequence of manufacturer parts into one indexed list of SupplierPart objects, one for
 * each supplier link, which the host reads by index and count.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_SupplyChain;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using SupplierPart = Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl.SupplierPart;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SupplierLinksCollectionWrapper : ISupplierPartsCollection
    {
        private readonly List<SupplierPart> list;

        public SupplierLinksCollectionWrapper(IEnumerable<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart> source)
        {
            this.list = new List<SupplierPart>();

            // Keeps the source order: all links of the first manufacturer part come first, then
            // those of the second, and so on. A manufacturer part whose SupplierLinks is null
            // makes the loop throw.
            foreach (var manufacturerPart in source)
            {
                foreach (var supplierPart in manufacturerPart.SupplierLinks)
                {
                    list.Add(new SupplierPart(manufacturerPart, supplierPart));
                }
            }
        }

        public ISupplierPart GetSupplierPart(int i) => list[i];
        public int GetCount() => list.Count;
    }
}
