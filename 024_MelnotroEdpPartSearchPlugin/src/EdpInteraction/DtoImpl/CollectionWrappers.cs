using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.Batch;
using RT_SupplyChain;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl
{
    /// <summary>
    /// Manufacturer parts handed to the host, in the given order.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ManufacturerPartsCollectionWrapper : IManufacturerPartsCollection
    {
        private readonly List<ManufacturerPart> list;

        public ManufacturerPartsCollectionWrapper(IEnumerable<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart> source)
        {
            list = source.Select(part => new ManufacturerPart(part)).ToList();
        }

        public int GetCount() => list.Count;

        public IManufacturerPart GetManufacturerPart(int i) => list[i];
    }

    /// <summary>
    /// The supplier links of managed components, by component (item GUID), gathered from the
    /// supply-chain results of one or more vaults.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComponentSupplierLinksDictionaryWrapper : IComponentSupplierPartsDictionary
    {
        private readonly Dictionary<string, List<SupplierPart>> links = new Dictionary<string, List<SupplierPart>>();

        public void AddBatchComponentSupplyChainResult(BatchComponentSupplyChainResult result)
        {
            foreach (var component in result?.Results ?? new Dictionary<string, Melnotro.Edp.SupplyChain.Contracts.Dto.PartsResult>())
            {
                links[component.Key] = component.Value.ManufacturerParts
                    .SelectMany(part => (part.SupplierLinks ?? new List<Melnotro.Edp.SupplyChain.Contracts.Dto.SupplierPart>()).Select(link => new SupplierPart(part, link)))
                    .ToList();
            }
        }

        public int GetCount(string componentGuid) => links.TryGetValue(componentGuid, out var list) ? list.Count : 0;

        public ISupplierPart GetSupplierPart(string componentGuid, int i) => links[componentGuid][i];
    }

    /// <summary>
    /// The manufacturer parts of managed components, by component (item GUID).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComponentManufacturerPartsDictionaryWrapper : IComponentManufacturerPartsDictionary
    {
        private readonly Dictionary<string, List<ManufacturerPart>> parts = new Dictionary<string, List<ManufacturerPart>>();

        public void AddBatchComponentSupplyChainResult(BatchComponentSupplyChainResult result)
        {
            foreach (var component in result?.Results ?? new Dictionary<string, Melnotro.Edp.SupplyChain.Contracts.Dto.PartsResult>())
            {
                parts[component.Key] = component.Value.ManufacturerParts.Select(part => new ManufacturerPart(part)).ToList();
            }
        }

        public int GetCount(string componentGuid) => parts.TryGetValue(componentGuid, out var list) ? list.Count : 0;

        public IManufacturerPart GetManufacturerPart(string componentGuid, int i) => parts[componentGuid][i];
    }
}
