/*
 * Turns a list of schematic objects into supply chain requests batched per vault.
 * GetComponentIdsGroupByVaultGuid collects the item GUIDs of the components and keys them by vault
 * GUID. Each public method then sends one batch request per vault to the component supply chain
 * manager and folds every result into a wrapper dictionary: one method builds supplier links, the
 * other manufacturer parts. When no manager is available, both return an empty wrapper without
 * grouping anything.
 */
using System.Collections.Generic;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.Batch;
using Rt_Schematic;
using RT_SafeInterfaceList;
using RT_SupplyChain;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    internal static class ComponentSupplyChainManagerHelper
    {
        /// <summary>
        /// Evaluated again on every access, so each null check and each call reads the manager
        /// currently held by the shared supply chain entry.
        /// </summary>
        private static IComponentSupplyChainManager ComponentSupplyChainManager => SupplyChainEntry.Instance.ComponentSupplyChainManager;

        /// <summary>
        /// Entries that are not ISch_Component, or that lack a vault or item GUID, are skipped, and
        /// repeated item GUIDs are kept. Example: A in vault V1, B in V2 and C in V1 give {V1: [A,
        /// C], V2: [B]}, in first-seen order within each list.
        /// </summary>
        private static Dictionary<string, IList<string>> GetComponentIdsGroupByVaultGuid(ISafeInterfaceList components)
        {
            var componentIdsDictionary = new Dictionary<string, IList<string>>();

            for (int i = 0; i < components.GetCount_ISafeInterfaceList(); i++)
            {
                var comp = components.Get_ISafeInterfaceList(i) as ISch_Component;
                if (comp == null)
                {
                    continue;
                }

                var vaultGuid = comp.GetState_VaultGUID();
                var itemGuid = comp.GetState_ItemGUID();
                if (string.IsNullOrEmpty(vaultGuid) || string.IsNullOrEmpty(itemGuid))
                {
                    continue;
                }

                if (componentIdsDictionary.ContainsKey(vaultGuid))
                {
                    componentIdsDictionary[vaultGuid].Add(itemGuid);
                }
                else
                {
                    var componentIdsList = new List<string>() { itemGuid };
                    componentIdsDictionary.Add(vaultGuid, componentIdsList);
                }
            }

            return componentIdsDictionary;
        }

        /// <summary>
        /// Groups the components by VaultGuid and for each group performs a supply chain request by VaultGuid and componentId List.
        /// </summary>
        public static IComponentSupplierPartsDictionary BatchGetSupplierLinksForManagedComponents(ISafeInterfaceList components)
        {
            // Created before the manager check, so callers get an empty dictionary rather than
            // null when no manager exists.
            var componentSupplierLinksDictionary = new ComponentSupplierLinksDictionaryWrapper();
            if (ComponentSupplyChainManager == null)
            {
                return componentSupplierLinksDictionary;
            }

            var componentIdsDictionary = GetComponentIdsGroupByVaultGuid(components);

            foreach (var componentIdsGroupedByVaultGuid in componentIdsDictionary)
            {
                var request = new BatchComponentIdRequest()
                {
                    VaultGuid = componentIdsGroupedByVaultGuid.Key,
                    ItemGuidsList = componentIdsGroupedByVaultGuid.Value
                };

                // One call per distinct vault, so three components spread over two vaults cause
                // two GetSupplyChain calls.
                var componentSupplyChain = ComponentSupplyChainManager.GetSupplyChain(request);
                componentSupplierLinksDictionary.AddBatchComponentSupplyChainResult(componentSupplyChain);
            }

            return componentSupplierLinksDictionary;
        }

        /// <summary>
        /// Groups the components by VaultGuid and for each group performs a supply chain request by VaultGuid and componentId List.
        /// </summary>
        public static IComponentManufacturerPartsDictionary BatchGetManufacturerPartsForManagedComponents(ISafeInterfaceList components)
        {
            // As in the supplier variant, callers get an empty dictionary instead of null when no
            // manager exists.
            var componentManufacturerDictionary = new ComponentManufacturerPartsDictionaryWrapper();
            if (ComponentSupplyChainManager == null)
            {
                return componentManufacturerDictionary;
            }

            var componentIdsDictionary = GetComponentIdsGroupByVaultGuid(components);

            foreach (var componentIdsGroupedByVaultGuid in componentIdsDictionary)
            {
                var request = new BatchComponentIdRequest()
                {
                    VaultGuid = componentIdsGroupedByVaultGuid.Key,
                    ItemGuidsList = componentIdsGroupedByVaultGuid.Value
                };

                var componentSupplyChain = ComponentSupplyChainManager.GetSupplyChain(request);
                // Each vault's batch result is merged into the same dictionary, so the returned
                // wrapper covers all vault groups.
                componentManufacturerDictionary.AddBatchComponentSupplyChainResult(componentSupplyChain);
            }

            return componentManufacturerDictionary;
        }
    }
}
