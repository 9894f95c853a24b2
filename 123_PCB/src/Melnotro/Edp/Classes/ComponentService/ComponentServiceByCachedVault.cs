/*
 * Produces component details for a vault component specification. Components in offline vaults are
 * served from a local component search cache, and all others are handed to a lazily created
 * ComponentServiceByVault. Both public methods validate the specification first and then choose a
 * path from the vault's offline mode. On the cached path, the item revision links of the component
 * revision lead to child revisions. These are split into symbols and footprints by content type
 * GUID. Each is paired with a full image and a library file found on disk under its cached
 * revision folder. Because those paths are already known, each preview's lazy path task completes
 * immediately.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.Bom;
using Melnotro.Edp.Classes.Vault;
using Melnotro.Edp.Interfaces.ComponentService;
using Melnotro.Edp.Interfaces.ComponentService.Data;

namespace Melnotro.Edp.Classes.ComponentService
{
	public class ComponentServiceByCachedVault : ISpecification
	{
		/// <summary>
		/// Validation throws ArgumentException before any lookup, and the offline or online choice
		/// is made per specification from its VaultGuid.
		/// </summary>
		public ComponentDetails GetComponentDetail(SpecificationComponent specification)
		{
			bool isOfflineVault;
			CheckSpecification(specification, out isOfflineVault);
			if (!isOfflineVault)
				return componentServiceByVault.Value.GetComponentDetail(specification);
			var cache = EDP.Utils.GetComponentSearchCache();
			return GetComponentDetails(specification as SpecificationVaultComponent, cache);
		}

		/// <summary>
		/// Only the online path really awaits; the cached path runs synchronously, including its
		/// disk reads, before the task completes.
		/// </summary>
		public async Task<ComponentDetails> GetComponentDetailAsync(SpecificationComponent specification)
		{
			bool isOfflineVault;
			CheckSpecification(specification, out isOfflineVault);
			if (!isOfflineVault)
				return await componentServiceByVault.Value.GetComponentDetailAsync(specification);
			var cache = EDP.Utils.GetComponentSearchCache();
			return GetComponentDetails(specification as SpecificationVaultComponent, cache);
		}

		/// <summary>
		/// Throws when the specification is not a SpecificationVaultComponent or lacks a VaultGuid
		/// or RevisionGuid. Otherwise it reports through the out parameter whether that vault is in
		/// offline mode.
		/// </summary>
		private void CheckSpecification(SpecificationComponent specification, out bool offlineMode)
		{
			var specificationLocalVaultComponent = specification as SpecificationVaultComponent;
			if (specificationLocalVaultComponent == null)
			{
				throw new System.ArgumentException("Specification must be of type SpecificationVaultComponent");
			}
			if (string.IsNullOrEmpty(specificationLocalVaultComponent.VaultGuid))
			{
				throw new System.ArgumentException("VaultGuid cannot be null or empty");
			}
			if (string.IsNullOrEmpty(specificationLocalVaultComponent.RevisionGuid))
			{
				throw new System.ArgumentException("RevisionGuid cannot be null or empty");
			}
			offlineMode = VaultUtils.IsOfflineVaultMode(specificationLocalVaultComponent.VaultGuid);
		}

		/// <summary>
		/// The source name falls back to "&lt;Unknown&gt;" when the cache has no information on the
		/// vault. Links are read only when symbols or footprints are requested, so with both flags
		/// off both preview lists are empty.
		/// </summary>
		private ComponentDetails GetComponentDetails(SpecificationComponent specification, RT_ComponentSearch.IComponentSearchCache cache)
		{
			var specificationVaultComponent = specification as SpecificationVaultComponent;
			var vaultGuid = specificationVaultComponent.VaultGuid;
			var revisionGuid = specificationVaultComponent.RevisionGuid;
			var vaultName = cache.GetVaultInfo(vaultGuid, out var @out) ? @out : "<Unknown>";
			var revisions = new System.Collections.Generic.List<Rt_EDMS.IULB_ItemRevision>();
			var childVaults = new System.Collections.Generic.Dictionary<string, string>();
			if (specification.IncludeSymbols || specification.IncludeFootprints)
			{
				// The Select fills childVaults as a side effect, and the trailing ToList forces
				// that to happen before vaultOf reads the map. If two links share a child revision
				// GUID, the later link's vault wins.
				revisions = cache.GetItemRevisionLinkList(vaultGuid, revisionGuid).GetEnumerable<Rt_EDMS.IULB_ItemRevisionLink>().ToList().Select(link =>
				{
					childVaults[link.GetChildItemRevisionGUID()] = link.GetChildVaultGUID();
					return cache.GetItemRevision(link.GetChildVaultGUID(), link.GetChildItemRevisionGUID());
				}).ToList();
			}
			var symbols = specification.IncludeSymbols ? GetSymbols(revisions).ToList() : new System.Collections.Generic.List<Rt_EDMS.IULB_ItemRevision>();
			var footprints = specification.IncludeFootprints ? GetFootprints(revisions).ToList() : new System.Collections.Generic.List<Rt_EDMS.IULB_ItemRevision>();
			// Image and file paths use the child's own vault from the link.
			System.Func<string, string> vaultOf = g => childVaults.TryGetValue(g, out var v) ? v : vaultGuid;
			// A GUID missing from childVaults falls back to the component's own vault. The image
			// or file can be null when the cache has no folder for that revision.
			var locsSch = symbols.Select(s => CreatePreviewModel(s, GetFullImageFile(cache, vaultOf(s.GetGUID()), s.GetGUID()), GetSchRevisionFile(cache, vaultOf(s.GetGUID()), s.GetGUID()))).ToList();
			var locsPcb = footprints.Select(f => CreatePreviewModel(f, GetFullImageFile(cache, vaultOf(f.GetGUID()), f.GetGUID()), GetPcbRevisionFile(cache, vaultOf(f.GetGUID()), f.GetGUID()))).ToList();
			var componentDetails = new ComponentDetails(locsSch, locsPcb) { Source = vaultName };
			return componentDetails;
		}

		private System.Collections.Generic.IEnumerable<Rt_EDMS.IULB_ItemRevision> GetSymbols(System.Collections.Generic.IEnumerable<Rt_EDMS.IULB_ItemRevision> revisions)
		{
			// Keeps only revisions whose content type GUID equals this fixed value, the one this
			// code treats as symbols.
			return revisions.Where(r => r.GetContentTypeGUID() == "CB22DA24-E317-11DF-B822-12313F0024A2");
		}

		private System.Collections.Generic.IEnumerable<Rt_EDMS.IULB_ItemRevision> GetFootprints(System.Collections.Generic.IEnumerable<Rt_EDMS.IULB_ItemRevision> revisions)
		{
			// Same filter as GetSymbols, but with the content type GUID this code treats as
			// footprints.
			return revisions.Where(r => r.GetContentTypeGUID() == "CB09A478-E317-11DF-B822-12313F0024A2");
		}

		private PreviewModel CreatePreviewModel(Rt_EDMS.IULB_ItemRevision revision, string image, string path)
		{
			// The path is already resolved, so the lazy task just returns it and does no further
			// lookup.
			var lazy = new System.Lazy<Task<string>>(() => Task.FromResult(path));
			return new PreviewModelVault(revision, image, lazy);
		}

		private string GetPcbRevisionFile(RT_ComponentSearch.IComponentSearchCache cache, string vaultGuid, string revisionGuid)
		{
			return GetRevisionFile(cache, vaultGuid, revisionGuid, "*.PcbLib");
		}

		private string GetSchRevisionFile(RT_ComponentSearch.IComponentSearchCache cache, string vaultGuid, string revisionGuid)
		{
			return GetRevisionFile(cache, vaultGuid, revisionGuid, "*.schlib");
		}

		/// <summary>
		/// Returns null when the cache has no folder for the revision or the folder has no Released
		/// subfolder. Otherwise it returns the first file the directory listing yields for the
		/// pattern, or null when none match.
		/// </summary>
		private string GetRevisionFile(RT_ComponentSearch.IComponentSearchCache cache, string vaultGuid, string revisionGuid, string extension)
		{
			var revisionFolderPath = cache.GetRevisionFolderPath(vaultGuid, revisionGuid);
			if (revisionFolderPath == null)
			{
				return null;
			}
			var releaseFolder = System.IO.Path.Combine(revisionFolderPath, "Released");
			if (!Directory.Exists(releaseFolder))
			{
				return null;
			}
			return Directory.GetFiles(releaseFolder, extension).FirstOrDefault();
		}

		private string GetFullImageFile(RT_ComponentSearch.IComponentSearchCache cache, string vaultGuid, string revisionGuid)
		{
			return GetImageFile(cache, vaultGuid, revisionGuid, "*F.png");
		}

		/// <summary>
		/// Images are looked up under Images\ItemRevisions\&lt;revisionGuid&gt; inside the revision
		/// folder. The same null rules apply as for library files.
		/// </summary>
		private string GetImageFile(RT_ComponentSearch.IComponentSearchCache cache, string vaultGuid, string revisionGuid, string pattern)
		{
			var revisionFolderPath = cache.GetRevisionFolderPath(vaultGuid, revisionGuid);
			if (revisionFolderPath == null)
			{
				return null;
			}
			var imageFolder = System.IO.Path.Combine(revisionFolderPath, "Images\\ItemRevisions\\" + revisionGuid);
			if (!Directory.Exists(imageFolder))
			{
				return null;
			}
			return Directory.GetFiles(imageFolder, pattern).FirstOrDefault();
		}

		/// <summary>
		/// Created only when a non-offline specification first arrives, then reused by every later
		/// online call on this instance.
		/// </summary>
		private readonly System.Lazy<ISpecification> componentServiceByVault = new System.Lazy<ISpecification>(() => new ComponentServiceByVault());
	}
}
