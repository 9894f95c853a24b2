/*
 * Extension helpers that feed BOM data from outside sources. SupplierExtensions reads vault item
 * and revision parameters as name/value pairs, copies supply-chain manufacturer and supplier parts
 * onto an IBomPartChoice, maps lifecycle status ids and guards against a supply chain with no part
 * providers. VaultAsyncExtensions turns the vault's batch GUID lookups into single-GUID calls and
 * chains item lookups to their latest revision. It also gathers folders together with all their
 * ancestors and exposes the part catalog's callback-based dynamic data request as a Task.
 */
namespace Melnotro.BOM.Repository
{
    using System.Collections.Generic;
    using System.Linq;
	using Dto = Edp.SupplyChain.Contracts.Dto;
	using Edp.SupplyChain.Contracts.PartSearch;
    using Melnotro.Dxp.Classes;
    using Melnotro.BOM.Catalog;

    internal static class SupplierExtensions
    {
        /// <summary>
        /// One pair per parameter index, built from the name and value accessors; pairs whose name
        /// is null, empty or whitespace are dropped, while values are kept as they are.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> Parameters(this Rt_EDMS.IULB_Item item)
        {
            return item.GetParameterCount().GetEnumerable(i => new KeyValuePair<string, string>(item.GetParameterName(i), item.GetParameterValue(i))).Where(p => !string.IsNullOrWhiteSpace(p.Key));
        }

        public static IEnumerable<KeyValuePair<string, string>> Parameters(this Rt_EDMS.IULB_ItemRevision revision)
        {
            return revision.GetParameterCount().GetEnumerable(i => new KeyValuePair<string, string>(revision.GetParameterName(i), revision.GetParameterValue(i))).Where(p => !string.IsNullOrWhiteSpace(p.Key));
        }

        /// <summary>
        /// Values missing from the table fall back to Unknown rather than throwing.
        /// </summary>
        public static BomLifecycleStatusId ToBomLifecycleStatusId(this Edp.SupplyChain.Contracts.Dto.ManufacturerLifecycleStatusId lifecycleStatusId)
        {
            if (!SupplyChainLifecycleStatusIdDict.TryGetValue(lifecycleStatusId, out var bomLifecycleStatusId))
            {
                return BomLifecycleStatusId.Unknown;
            }

            return bomLifecycleStatusId;
        }

        /// <summary>
        /// Copies the manufacturer-level fields; SupplierSource is computed with no supplier part,
        /// and packaging lists are joined with "; ". Parameters go to SetParameters only when
        /// includeParameters is set, with a null list giving an empty dictionary; ToDictionary
        /// throws if two parameters share a name.
        /// </summary>
        public static void SetData(this IBomPartChoice partChoice, 
            Dto.ManufacturerPart manufacturerPart, bool includeParameters)
        {
            partChoice.Manufacturer = manufacturerPart.Manufacturer;
            partChoice.ManufacturerAliases = manufacturerPart.ManufacturerAliases.InternItems() ?? Enumerable.Empty<string>();
            partChoice.ManufacturerPartNo = manufacturerPart.PartNumber;
            partChoice.SupplierSource = manufacturerPart.GetSupplierSource(null);
            partChoice.Description = manufacturerPart.Description;
            partChoice.ProviderName = manufacturerPart.ProviderInfo?.Name;
            partChoice.ProviderGuid = manufacturerPart.ProviderInfo?.Guid;
            partChoice.LifecycleStatusId = manufacturerPart.LifecycleStatusId.ToBomLifecycleStatusId();
            partChoice.LifecycleStatus = manufacturerPart.LifecycleStatusName;
            partChoice.ProductPhotoUrl = manufacturerPart.ImageUrl;
            partChoice.ManufacturerPackaging = JoinStringList(manufacturerPart.Packaging);
            partChoice.VaultRank = manufacturerPart.Rank;
            partChoice.Datasheets = manufacturerPart.DatasheetUrls?.InternItems() ?? Enumerable.Empty<string>();

            if (includeParameters)
            {
                var parameters = manufacturerPart.Parameters?.ToDictionary(p => p.Name, p => p.Value) 
                    ?? new Dictionary<string, string>();
                partChoice.Parameters.SetParameters(parameters, true);
            }
        }

        /// <summary>
        /// Order matters: the manufacturer pass sets SupplierSource without the supplier part, so
        /// it is recomputed last with both parts.
        /// </summary>
        public static void SetData(this IBomPartChoice partChoice, Dto.ManufacturerPart manufacturerPart, 
            Dto.SupplierPart supplierPart, bool includeParameters)
        {
            partChoice.SetData(manufacturerPart, includeParameters);
            partChoice.SetData(supplierPart);
            partChoice.SupplierSource = manufacturerPart.GetSupplierSource(supplierPart);
        }

        /// <summary>
        /// Copies supplier fields and resets SupplierPosition to 0. Price breaks are appended in
        /// ascending quantity, with each price converted to double; for example, breaks for 100, 1
        /// and 10 are added as 1, 10, 100. The list isn't cleared first, so breaks already on the
        /// choice stay.
        /// </summary>
        public static void SetData(this IBomPartChoice partChoice, Dto.SupplierPart supplierPart)
        {
            partChoice.Supplier = supplierPart.SupplierName;
            partChoice.SupplierPartNo = supplierPart.SupplierPartNumber;
            partChoice.SupplierPosition = 0;
            partChoice.AvailableQuantity = supplierPart.AvailableQuantity;
            partChoice.Currency = supplierPart.Currency;
            partChoice.SupplierUrl = supplierPart.SupplierUrl;
            partChoice.SupplierPackaging = JoinStringList(supplierPart.Packaging);
            partChoice.LastUpdatedAt = supplierPart.LastUpdatedAt;
            partChoice.LastUpdated = supplierPart.LastUpdated;

            if (supplierPart.PriceBreaks != null)
            {
                foreach(var pb in supplierPart.PriceBreaks.OrderBy(pb => pb.Quantity))
                {
                    var bomPriceBreak = BomCatalog.Factory.CreatePriceBreak(pb.Quantity, System.Convert.ToDouble(pb.Price), pb.Location);
                    partChoice.PriceBreak.Add(bomPriceBreak);
                }
            }
        }

        public static void ThrowIfNoSuppliersInstalled(this Edp.SupplyChain.Contracts.ISupplyChain supplyChain)
        {
            // Throws NoSuppliersInstalledException when there is no part manager or when
            // NullOrNothing holds for its PartProviders.
            if (supplyChain.PartManager == null || supplyChain.PartManager.PartProviders.NullOrNothing())
            {
                throw new NoSuppliersInstalledException();
            }        
        }

        /// <summary>
        /// Null stays null, an empty list gives "", and ["Tape", "Reel"] gives "Tape; Reel".
        /// </summary>
        private static string JoinStringList(IEnumerable<string> source)
        {
            return ((source != null) ? string.Join("; ", source) : null);
        }

        /// <summary>
        /// Six supply-chain lifecycle ids map one-to-one to BOM ids of the same name; any other
        /// value gets the Unknown fallback in ToBomLifecycleStatusId.
        /// </summary>
        private static readonly Dictionary<Dto.ManufacturerLifecycleStatusId, BomLifecycleStatusId> SupplyChainLifecycleStatusIdDict = new Dictionary<Dto.ManufacturerLifecycleStatusId, BomLifecycleStatusId>
        {
            { Dto.ManufacturerLifecycleStatusId.Unknown, BomLifecycleStatusId.Unknown },
            { Dto.ManufacturerLifecycleStatusId.NotRecommended, BomLifecycleStatusId.NotRecommended },
            { Dto.ManufacturerLifecycleStatusId.EndOfLife, BomLifecycleStatusId.EndOfLife },
            { Dto.ManufacturerLifecycleStatusId.Obsolete, BomLifecycleStatusId.Obsolete },
            { Dto.ManufacturerLifecycleStatusId.Active, BomLifecycleStatusId.Active },
            { Dto.ManufacturerLifecycleStatusId.Preliminary, BomLifecycleStatusId.Preliminary },
        };
    }

    internal static partial class VaultAsyncExtensions
    {
        /// <summary>
        /// Wraps the GUID in a one-element batch request and returns the first revision of the
        /// result; ConfigureAwait(true) resumes on the captured context.
        /// </summary>
        public static async System.Threading.Tasks.Task<Rt_EDMS.IULB_ItemRevision> 
            GetItemRevisionByGuidAsync(
                this Rt_EDMS.IEDMS_Vault vault, string revisionGuid, bool forceRefresh = false)
        {
            var result = await vault.GetItemRevisionsByGuidAsync(new[] { revisionGuid }, forceRefresh)
                .ConfigureAwait(true);
            
            return result.GetFirstItemRevision();
        }

        public static async System.Threading.Tasks.Task<Rt_EDMS.IULB_Item> 
            GetItemByGuidAsync(
                this Rt_EDMS.IEDMS_Vault vault, string itemGuid, bool forceRefresh = false)
        {
            var result = await vault.GetItemsByGuidAsync(new[] { itemGuid }, forceRefresh)
                .ConfigureAwait(true);

            return result.GetFirstItem();
        }

        /// <summary>
        /// Two round trips: first the item, then its latest revision by GUID; null when the item
        /// isn't found.
        /// </summary>
        public static async System.Threading.Tasks.Task<Rt_EDMS.IULB_ItemRevision> 
            GetLatestRevisionByItemGuidAsync(
                this Rt_EDMS.IEDMS_Vault vault, string itemGuid, bool forceRefresh = false)
        {
            var item = await vault.GetItemByGuidAsync(itemGuid, forceRefresh).ConfigureAwait(true);
            if (item != null)
            {
                var revisionGuid = item.GetLatestRevisionGUID();
                return await vault.GetItemRevisionByGuidAsync(revisionGuid, forceRefresh);
            }

            return null;
        }

        /// <summary>
        /// Batch form: one call for all items, then one for their latest revisions. Null or empty
        /// revision GUIDs are left out, so an item without one yields no revision.
        /// </summary>
        public static async System.Threading.Tasks.Task<IEnumerable<Rt_EDMS.IULB_ItemRevision>> GetLatestRevisionsByItemGuidsAsync(
            this Rt_EDMS.IEDMS_Vault vault, IEnumerable<string> itemGuids, bool forceRefresh = false)
        {
            var result = await vault.GetItemsByGuidAsync(itemGuids, forceRefresh)
                .ConfigureAwait(true);

            var revisionGuids = from i in result.AsEnumerable()
                   select i.GetLatestRevisionGUID() into r
                   where !r.IsNullOrEmpty()
                   select r;

            var revisions = await vault.GetItemRevisionsByGuidAsync(revisionGuids, forceRefresh)
                .ConfigureAwait(true);

            return revisions.AsEnumerable();
        }

        /// <summary>
        /// Not async itself: the returned Task completes when the catalog calls back. The GUIDs go
        /// over as one string joined by "|", for example "a|b|c".
        /// </summary>
        public static System.Threading.Tasks.Task<RT_Catalog2.IComponentDynamicDataListAsyncResult> 
            GetComponentDynamicDataListAsync(
                this RT_Catalog2.IPartCatalog2 partCatalog,
                IEnumerable<string> itemGuids,
                RT_Catalog2.TDynamicDataParameterList parameterList)
        {
            var completionSource = new System.Threading.Tasks.TaskCompletionSource<RT_Catalog2.IComponentDynamicDataListAsyncResult>();
            partCatalog.GetComponentDynamicDataListAsync(
                string.Join("|", itemGuids), 
                parameterList, 
                false, 
                PartCatalogAsyncCallback.ForCompletion(completionSource));
            
            return completionSource.Task;
        }

        /// <summary>
        /// Walks up the folder tree level by level. Each round fetches the pending GUIDs and adds
        /// any folder not yet collected. The pending list then becomes the distinct non-empty
        /// parent GUIDs of all collected folders, minus those already collected. For C under B
        /// under root A, the rounds fetch [C], then [B], then [A], and then stop, giving the
        /// requested folders followed by their ancestors.
        /// </summary>
        public static async System.Threading.Tasks.Task<IEnumerable<Rt_EDMS.IULB_Folder>> GetFoldersWithParentsByGuidAsync(
            this Rt_EDMS.IEDMS_Vault vault, IEnumerable<string> folderGuids, bool forceRefresh = false)
        {
            var folders = new List<Rt_EDMS.IULB_Folder>();
            var unprocessed = folderGuids.ToList();
            while (unprocessed.Any())
            {
                var folderResult = await vault.GetFoldersByGuidAsync(unprocessed, true, forceRefresh).ConfigureAwait(true);
                foreach (var parent in folderResult.AsEnumerable())
                {
                    if (!(folders.Contains(parent.GetGUID())))
                    {
                        folders.Add(parent);
                    }
                }

                unprocessed = folders.Select(f => f.GetParentFolderGUID()).Where(guid => !string.IsNullOrEmpty(guid)).Distinct().ToList();
                unprocessed.RemoveAll(guid => folders.Contains(guid));
            }

            return folders;
        }

        /// <summary>
        /// Single-family form of the batch tag lookup; the vault's task is returned directly
        /// without awaiting.
        /// </summary>
        public static System.Threading.Tasks.Task<Rt_EDMS.IULB_TagsResult> 
            GetTagsForTagFamilyAsync(
                this Rt_EDMS.IEDMS_Vault vault, string tagFamilyGuid, bool forceRefresh = false)
        {
            return vault.GetTagsForTagFamilyAsync(new[] { tagFamilyGuid }, forceRefresh);
        }
    }
}
