/*
 * Adapts a supply-chain manufacturer part DTO to the host's IManufacturerPart COM interface. Most
 * getters read the wrapped DTO directly, and a few convert its values into host types: RoHS
 * becomes a "Yes"/"No" string, aliases become an ADStrings list and the lifecycle enum is mapped.
 * Collections are exposed as a count plus an indexed getter, and a null list reports a count of 0.
 * Provider info and parameters are wrapped in new objects on every call. Supplier links come back
 * as SupplierPart objects built from this same DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using DXP;
using Rt_MelnotroLibrary;
using RT_CommonInterfaces;
using RT_SupplyChain;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ManufacturerPart : IManufacturerPart
    {
        private readonly Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart data;

        public ManufacturerPart(Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart part)
        {
            data = part;
        }

        public string GetId() => data.Id;
        public IPartProviderInfo GetProviderInfo() => new PartProviderInfo(data.ProviderInfo);
        public string GetManufacturerName() => data.Manufacturer;
        public string GetManufacturerPartNumber() => data.PartNumber;
        public string GetDescription() => data.Description;
        public string GetIsRoHSCompliant() => GetRoHS(data.IsRoHSCompliant);
        public int GetDatasheetUrlsCount() => data.DatasheetUrls?.Count ?? 0;
        public string GetDatasheetUrlAt(int i) => data.DatasheetUrls[i];
        public string GetImageURL() => data.ImageUrl;
        public TManufacturerLifecycleStatusID GetLifeCycleStatusID() => GetLifecycleStatusId(data.LifecycleStatusId);
        public string GetLifeCycleStatusName() => data.LifecycleStatusName;
        public IStrings GetManufacturerAliases() =>
            GetManufacturerAliases(data.ManufacturerAliases);

        /// <summary>
        /// A null supplier part count is reported as -1, not 0.
        /// </summary>
        public int GetSPNCount() => data.SupplierPartsCount ?? -1;

        public int GetParametersCount() => data.Parameters?.Count ?? 0;
        public IItemParameter GetParameterAt(int i) => GetItemParameter(data.Parameters[i]);
        /// <summary>
        /// Matches names without regard to case and returns the first match, or null when none
        /// matches. If the parameter list itself is null, FirstOrDefault throws
        /// ArgumentNullException.
        /// </summary>
        public IItemParameter GetParameterByName(string name) =>
            GetItemParameter(data.Parameters.FirstOrDefault(item => item.Name.Equals(name, StringComparison.OrdinalIgnoreCase)));

        public int GetSupplierLinksCount() =>
            data.SupplierLinks?.Count ?? 0;
        public ISupplierPart GetSupplierLinkAt(int i) =>
            new SupplierPart(data, data.SupplierLinks[i]);

        /// <summary>
        /// Maps true to "Yes", false to "No" and null to null. The constant named ignored simply
        /// holds true, so the two cases are the two bool values.
        /// </summary>
        private static string GetRoHS(bool? compliance)
        {
            const bool ignored = true;
            switch (compliance)
            {
                case ignored:
                    return "Yes";
                case !ignored:
                    return "No";
            }

            return null;
        }

        /// <summary>
        /// A null source gives an empty list. Null, empty and whitespace-only entries are skipped,
        /// so ["A", " ", null] yields just ["A"].
        /// </summary>
        private static ADStrings GetManufacturerAliases(IEnumerable<string> source)
        {
            var result = new ADStrings();
            if (source == null)
            {
                return result;
            }

            foreach (var item in source)
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts by numeric value: the source is narrowed to a byte and cast, so each member
        /// maps to whichever host member has the same number.
        /// </summary>
        private static TManufacturerLifecycleStatusID GetLifecycleStatusId(ManufacturerLifecycleStatusId source)
        {
            return (TManufacturerLifecycleStatusID)(byte)source;
        }

        private static IItemParameter GetItemParameter(Melnotro.Edp.SupplyChain.Contracts.Dto.Parameter source)
        {
            if (source == null)
            {
                return null;
            }

            return new ItemParameter(source.Name, source.ValueText, source.ValueUnit);
        }

    }
}
