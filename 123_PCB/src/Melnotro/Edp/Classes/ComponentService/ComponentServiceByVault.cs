/*
 * Produces component details for a component by querying the vault itself. It finds the vault by
 * GUID and gets the component for the revision. It then collects the component's footprint and
 * symbol revisions, requests image download URLs for all of them at once, and matches each
 * revision to the first URL containing its GUID. Library files come from the vault file cache's
 * Released folder for each revision. The async path wraps file lookup in lazy tasks, so the vault
 * is asked for files only when a preview reads its path. The synchronous builder fetches files
 * eagerly and honours the IncludeSymbols and IncludeFootprints flags.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Edp.Interfaces.ComponentService;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using Rt_EDMS;

namespace Melnotro.Edp.Classes.ComponentService
{
	public partial class ComponentServiceByVault : ISpecification
	{
		/// <summary>
		/// This path reads both symbols and footprints whatever the Include flags of the
		/// specification say.
		/// </summary>
		public async Task<ComponentDetails> GetComponentDetailAsync(SpecificationComponent specification)
		{
			IEDMS_Vault vault;
			string revisionGuid;
			CheckSpecification(specification, out vault, out revisionGuid);
			var specificationVaultComponent = (SpecificationVaultComponent)specification;
			var component = await this.GetFirstComponent(vault, specificationVaultComponent.RevisionGuid);
			return await this.GetComponentDetailsAsync(vault, component);
		}

		/// <summary>
		/// Throws ArgumentException for a specification of the wrong type or one without a
		/// RevisionGuid. The vault is then looked up from the VaultGuid.
		/// </summary>
		private void CheckSpecification(SpecificationComponent specification, out IEDMS_Vault vault, out string revisionGuid)
		{
			var tmpSpecificationVaultComponent = specification as SpecificationVaultComponent;
			if (tmpSpecificationVaultComponent == null)
			{
				throw new System.ArgumentException("Specification must be of type SpecificationVaultComponent");
			}
			if (string.IsNullOrEmpty(tmpSpecificationVaultComponent.RevisionGuid))
			{
				throw new System.ArgumentException("RevisionGuid cannot be null or empty");
			}
			revisionGuid = tmpSpecificationVaultComponent.RevisionGuid;
			vault = Vault.VaultUtils.GetVaultByGuid(tmpSpecificationVaultComponent.VaultGuid);
		}

		private async Task<ComponentDetails> GetComponentDetailsAsync(IEDMS_Vault vault, IULB_Component component)
		{
			var footprints = component.GetFootprints().GetEnumerable<IULB_ItemRevision>().ToList();
			var symbols = component.GetSymbols().GetEnumerable<IULB_ItemRevision>().ToList();
			var imageKeyGenerator = new ImageKeyGenerator(vault);
			// One request covers all revisions, footprints first and then symbols, and the results
			// are matched back by GUID in SelectImage.
			var images = (await imageKeyGenerator.GetImageDownloadUrlsAsync(footprints.Concat(symbols))).ToList();
			var schLoc = symbols.Select(s => this.CreatePreviewModel(vault, s, this.SelectImage(images, s), this.GetSchRevisionFileAsync)).ToList();
			var pcbLoc = footprints.Select(f => this.CreatePreviewModel(vault, f, this.SelectImage(images, f), this.GetPcbRevisionFileAsync)).ToList();
			var componentDetails = new ComponentDetails(schLoc, pcbLoc) { Source = vault.GetHRID() };
			return componentDetails;
		}

		/// <summary>
		/// A list stays null when its flag is off or when neither flag is set, and ComponentDetails
		/// receives that null as is.
		/// </summary>
		private ComponentDetails GetComponentDetails(SpecificationComponent specification, IEDMS_Vault vault, IULB_Component component)
		{
			System.Collections.Generic.List<IULB_ItemRevision> footprints = null;
			System.Collections.Generic.List<IULB_ItemRevision> symbols = null;
			System.Collections.Generic.List<PreviewModel> modelSchLocs = null;
			System.Collections.Generic.List<PreviewModel> modelPcbLocs = null;
			var modelRevisions = new System.Collections.Generic.List<IULB_ItemRevision>();
			if (specification.IncludeFootprints)
			{
				footprints = component.GetFootprints().GetEnumerable<IULB_ItemRevision>().ToList();
				modelRevisions.AddRange(footprints);
			}
			if (specification.IncludeSymbols)
			{
				symbols = component.GetSymbols().GetEnumerable<IULB_ItemRevision>().ToList();
				modelRevisions.AddRange(symbols);
			}
			// Skips the image request entirely when no revisions were gathered.
			if (modelRevisions.Any())
			{
				var imageKeyGenerator = new ImageKeyGenerator(vault);
				var images = imageKeyGenerator.GetImageDownloadUrls(modelRevisions).ToList();
				if (symbols != null)
				{
					modelSchLocs = symbols.Select(revision => this.CreatePreviewModel(revision, this.SelectImage(images, revision), this.GetSchRevisionFile(vault, revision.GetGUID()))).ToList();
				}
				if (footprints != null)
				{
					modelPcbLocs = footprints.Select(revision => this.CreatePreviewModel(revision, this.SelectImage(images, revision), this.GetPcbRevisionFile(vault, revision.GetGUID()))).ToList();
				}
			}
			var componentDetails = new ComponentDetails(modelSchLocs, modelPcbLocs) { Source = vault.GetHRID() };
			return componentDetails;
		}

		/// <summary>
		/// Matches by substring. A URL such as ".../&lt;revisionGuid&gt;/..." is chosen for that
		/// revision, null entries are skipped, and null is returned when no URL contains the GUID.
		/// </summary>
		private string SelectImage(System.Collections.Generic.IEnumerable<string> image, IEDM_Record revisiom)
		{
			string revisionGuid = revisiom.GetGUID();
			return image.FirstOrDefault(i => i != null && i.Contains(revisionGuid));
		}

		/// <summary>
		/// A null revision gives a null GUID, which GetRevisionFileAsync turns into a null path.
		/// The Lazy makes the vault request at most once, on the first read of its Value.
		/// </summary>
		private PreviewModel CreatePreviewModel(IEDMS_Vault vault, IULB_ItemRevision revision, string image, System.Func<IEDMS_Vault, string, Task<string>> getPath)
		{
			string revisionGuid = revision?.GetGUID();
			var lazy = new System.Lazy<Task<string>>(() => getPath(vault, revisionGuid));
			return new PreviewModelVault(revision, image, lazy);
		}

		/// <summary>
		/// Eager variant: the path was already fetched, so the task only hands it back.
		/// </summary>
		private PreviewModel CreatePreviewModel(IULB_ItemRevision revision, string image, string path)
		{
			return new PreviewModelVault(revision, image, new System.Lazy<Task<string>>(() => Task.FromResult(path)));
		}

		private string GetPcbRevisionFile(IEDMS_Vault vault, string revision)
		{
			return GetRevisionFile(vault, revision, "*.PcbLib");
		}

		private Task<string> GetPcbRevisionFileAsync(IEDMS_Vault vault, string revision)
		{
			return GetRevisionFileAsync(vault, revision, "*.PcbLib");
		}

		private string GetSchRevisionFile(IEDMS_Vault vault, string revision)
		{
			return GetRevisionFile(vault, revision, "*.schlib");
		}

		private Task<string> GetSchRevisionFileAsync(IEDMS_Vault vault, string revision)
		{
			return GetRevisionFileAsync(vault, revision, "*.schlib");
		}

		/// <summary>
		/// Returns null for an empty GUID or when the request, its result or its file path is null.
		/// Otherwise it returns the first file matching the pattern in the Released folder. A
		/// missing Released folder makes Directory.GetFiles throw DirectoryNotFoundException.
		/// </summary>
		private async Task<string> GetRevisionFileAsync(IEDMS_Vault vault, string revisionGuid, string extension)
		{
			if (string.IsNullOrEmpty(revisionGuid))
			{
				return null;
			}

			// The four callback arguments from the vault request are passed straight to the file
			// cache, together with this vault.
			var fileResult = await vault.RequestAsync((p, f, c, n) => EDP.Utils.GetEDMS_VaultFileCache().GetCachedFilesForItemRevision(vault, p, f, c, n), revisionGuid);
			
			var cachePath = fileResult?.GetResult()?.GetFilePath();
			if (cachePath == null)
			{
				return null;
			}
			return Directory.GetFiles(System.IO.Path.Combine(cachePath, "Released"), extension).FirstOrDefault();
		}
		
		/// <summary>
		/// Synchronous twin of GetRevisionFileAsync with the same null rules, used by the eager
		/// builder.
		/// </summary>
		private string GetRevisionFile(IEDMS_Vault vault, string revisionGuid, string extension)
		{
			if (string.IsNullOrEmpty(revisionGuid))
			{
				return null;
			}

			var fileResult = vault.Request((p, f, c, n) => EDP.Utils.GetEDMS_VaultFileCache().GetCachedFilesForItemRevision(vault, p, f, c, n), revisionGuid);

			var cachePath = fileResult?.GetResult()?.GetFilePath();
			if (cachePath == null)
			{
				return null;
			}
			return Directory.GetFiles(System.IO.Path.Combine(cachePath, "Released"), extension).FirstOrDefault();
		}
	}
}
