/*
 * Represents one item that uses the searched revision, exposing its name, usage count, content
 * type, release date and soft-deleted state. It also offers a preview image and navigation to the
 * revision. The preview is built in three steps: GetPrefixes derives image-name prefixes from the
 * "Available Preview Images" parameter or from the content type, GetImageKey turns each prefix
 * into two png keys, and the vault client returns download URLs, of which the first is used.
 * Release time and preview go through virtual methods that subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.WhereUsed
{
    public class WhereUsedData: IWhereUsedData
    {
        /// <summary>
        /// Used to request the preview download URLs and to supply the vault GUID when navigating.
        /// </summary>
        private VaultClient vaultClient;

        public WhereUsedData(VaultClient vaultClient, VaultItemRevision effectiveRevision, int timesUsed, WhereUsedContentType contentType)
        {
            this.vaultClient = vaultClient;
            EffectiveRevision = effectiveRevision;
            TimesUsed = timesUsed;
            ContentType = contentType;
            // The deleted flag is read once from IsActive at construction; effectiveRevision must
            // not be null.
            IsItemSoftDeleted = !effectiveRevision.IsActive;
        }

        public bool IsItemSoftDeleted { get; set; }

        protected VaultItemRevision EffectiveRevision { get; private set; }

        public string Name => EffectiveRevision.ItemHRID;
        /// <summary>
        /// Evaluated again on every read through the overridable hook.
        /// </summary>
        public virtual DateTime ReleaseDate => DoGetReleaseTime();
        public int TimesUsed { get; }
        public WhereUsedContentType ContentType { get; }

        public async Task<IWhereUsedPreview> GetWhereUsedPreviewAsync()
        {
            // Runs the blocking preview lookup on a thread-pool task; errors are already turned
            // into a failed preview inside it.
            return await Task<WhereUsedPreview>.Factory.StartNew(DoGetWhereUsedPreview);
        }

        public void NavigateToRevision()
        {
            var vault = vaultClient.Guid;
            var hrid = EffectiveRevision.HRID;
            // Sends the command with the vault GUID and revision HRID as a query-style string;
            // nothing is returned.
            DXP.Utils.MessageRouterSendCommandToModule("EDesignData:NavigateToItem_URL", $"Vault={vault}&HRID={hrid}", null);
        }

        protected virtual WhereUsedPreview DoGetWhereUsedPreview()
        {
            // Each prefix yields two keys, so prefixes "1" and "2D" produce four keys.
            List<string> imageKeys = GetPrefixes(EffectiveRevision)
                .SelectMany(p => GetImageKey(EffectiveRevision.GUID, p))
                .ToList();

            return GetImagesDownloadsUrl(imageKeys);
        }

        protected virtual DateTime DoGetReleaseTime()
        {
            return EffectiveRevision.ReleaseDate;
        }

        private IEnumerable<string> GetImageKey(string guid, string prefix)
        {
            // The dash is added only after a non-empty prefix: GUID G with prefix "2D" gives
            // "ItemRevisions/G/2D-S.png", and an empty prefix gives "ItemRevisions/G/S.png".
            string suffix = string.IsNullOrEmpty(prefix) ? string.Empty : "-";
            string startPath = $"ItemRevisions/{guid}/{prefix}{suffix}";

            yield return startPath + "S.png";
            yield return startPath + "F.png";
        }

        private WhereUsedPreview GetImagesDownloadsUrl(List<string> imageKeys)
        {

            try
            {
                var urls = vaultClient.GetImageDownloadUrls(imageKeys).ToList();
                // Only the first returned URL is used; an empty result makes urls[0] throw, and
                // that is reported through the catch.
                return new WhereUsedPreview { Success = true, Url = urls[0] };
            }
            catch (Exception e)
            {
                // Any exception from the request becomes an unsuccessful preview that carries the
                // exception message.
                return new WhereUsedPreview { Success = false, ErrorMessage = e.Message };
            }
        }

        private IEnumerable<string> GetPrefixes(VaultItemRevision revision)
        {
            if (revision == null) yield break;
            var modelTypes = revision.RevisionParameters.FirstOrDefault(item => item.HRID == "Available Preview Images");
            if (modelTypes == null)
            {
                // Without the parameter, one content type GUID maps to prefix "1", another maps to
                // "2D", and any other maps to an empty prefix.
                if (revision.ContentTypeGUID == "CB22DA24-E317-11DF-B822-12313F0024A2") 
                    yield return "1";
                else if (revision.ContentTypeGUID == "CB09A478-E317-11DF-B822-12313F0024A2")
                    yield return "2D";
                else
                    yield return string.Empty;
                yield break;
            }
            // A parameter that is present but empty gives a single empty prefix.
            if (string.IsNullOrEmpty(modelTypes.ParameterValue))
            {
                yield return string.Empty;
                yield break;
            }
            // The value is a '|'-separated list: "1|2D" yields "1" and then "2D".
            foreach (string g in modelTypes.ParameterValue.Split('|'))
            {
                yield return g;
            }
        }
    }
}
