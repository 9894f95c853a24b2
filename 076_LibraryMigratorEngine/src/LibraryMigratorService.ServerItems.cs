using System.Collections.Generic;
using System.Linq;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Violations;
using Melnotro.Dxp.Classes;
using Rt_EDMS;
using Utils = LibraryMigrator.Contracts.Utils;

namespace LibraryMigrator.Engine
{
    public partial class LibraryMigratorService
    {
        /// <summary>
        /// Components given an item ID in the source whose ID the vault already has: they cannot
        /// be released under that ID. IDs are asked for in groups of RequestBatchSize.
        /// </summary>
        private void CheckServerItemsViolations(IEDMS_Vault vault, List<ServerComponent> componentList)
        {
            var componentsById = componentList.Where(i => !string.IsNullOrEmpty(i.ID)).GroupBy(i => i.ID.ToUpperInvariant()).ToList();
            for (var start = 0; start < componentsById.Count; start += CommonHelper.RequestBatchSize)
            {
                var group = componentsById.Skip(start).Take(CommonHelper.RequestBatchSize).ToList();
                var result = vault.GetItemsByHRID(string.Join("|", group.Select(i => i.First().ID)), new TEDMS_GetOptions(), new TEDMS_VaultFlags(), null, null);
                ServerHelper.HandleVaultResult(result, "Find released items");

                var releasedIds = result.GetItems().GetEnumerable<IULB_Item>().Select(i => i.GetHRID()).ToList();
                foreach (var component in group.Where(i => releasedIds.Exists(id => Utils.IsSameText(id, i.Key))).SelectMany(i => i))
                {
                    component.ViolationList.Add(new ViolationComponentHRIDIsAlreadyReleased(component, null));
                }
            }
        }
    }
}
